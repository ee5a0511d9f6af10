// Stand-in for the ad network, which can't be had here: a requested rewarded ad is loaded at once,
// showing it marks it watched, and the banner only says whether it shows. No ad is played.
using System;

public static class SelvatroAds
{
	private static bool rewardedLoaded;

	/// <summary>
	/// Set when a rewarded ad has been watched; its callers clear it.
	/// </summary>
	public static bool HasWatchedRewardedAds { get; set; }

	public static void RequestRewarded () {
		rewardedLoaded = true;
	}

	public static bool IsRewardedAdsAvailable () {
		return rewardedLoaded;
	}

	public static void ShowRewarded () {
		if (rewardedLoaded) {
			rewardedLoaded = false;
			HasWatchedRewardedAds = true;
			Console.WriteLine ("Rewarded ad watched");
		}
	}

	internal static void Clear () {
		rewardedLoaded = false;
		HasWatchedRewardedAds = false;
	}
}

public static class AdmobAdsHandler
{
	public static bool isBannerShown { get; internal set; }

	public static void ShowBannerAds () {
		isBannerShown = true;
		Console.WriteLine ("Banner ad shown");
	}

	public static void HideBannerAds () {
		isBannerShown = false;
		Console.WriteLine ("Banner ad hidden");
	}
}
