/*
 * Shows the failed-level score and offers a rewarded video. Start registers the ad messages,
 * writes the total score, and either reveals the watch-ads button when a rewarded ad is ready or
 * requests one. Update polls the watched flag and restarts the level with 1 when it is set.
 */
using UnityEngine;

public class LevelFailedController : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		Messenger.AddListener ("SHOW_VIDEO_REWARD_ADS", OnButtonAdsClicked);
		Messenger<int>.AddListener ("VIDEO_ADS_PLAY_COMPLETED", OnVideoAdsCompleted);

		GameObject objScore = EpicUtils.FindObject (gameObject, "ScoreText");
		objScore.GetComponent<UnityEngine.UI.Text> ().text = string.Empty + Managers.Level.totalScore;

		if (SelvatroAds.IsRewardedAdsAvailable ()) {
			OnAdsIsReady ();
		} else {
			SelvatroAds.RequestRewarded ();
		}
	}

	void OnDestroy()
	{
		Messenger.RemoveListener ("SHOW_VIDEO_REWARD_ADS", OnButtonAdsClicked);
		Messenger<int>.RemoveListener ("VIDEO_ADS_PLAY_COMPLETED", OnVideoAdsCompleted);
	}

	void OnButtonAdsClicked()
	{
		SelvatroAds.ShowRewarded ();
	}

	void OnAdsIsReady()
	{
		GameObject watchAds = EpicUtils.FindObject (gameObject, "BtnWatchAds");
		if (watchAds != null) {
			watchAds.SetActive (true);
		}
	}

	void OnVideoAdsCompleted(int lifeBonus)
	{
	}

	void Update()
	{
		if(SelvatroAds.HasWatchedRewardedAds)
		{
			// Clearing the flag after the restart keeps the restart from repeating on later
			// frames.
			Managers.Level.RestartCurrent(1);

			SelvatroAds.HasWatchedRewardedAds = false;
		}
	}


}
