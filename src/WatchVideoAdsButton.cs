/*
 * Broadcasts SHOW_VIDEO_REWARD_ADS, which the failed-level screen handles by showing a rewarded
 * ad.
 */
using UnityEngine;

public class WatchVideoAdsButton : MonoBehaviour 
{
	public void watchVideoAds()
	{
		Messenger.Broadcast("SHOW_VIDEO_REWARD_ADS");
	}
}
