// Stand-in for the ad services (UM_AdManager's interstitials, AndroidAdMobController's rewarded
// videos): loading answers loaded at once, showing prints the ad and answers closed. No ads.
using System;

public static class UM_AdManager {
	public static event Action OnInterstitialLoaded = delegate { }, OnInterstitialClosed = delegate { };

	public static void Init() => StandIn.Say("[ads] init");

	public static void LoadInterstitialAd() {
		StandIn.Say("[ads] interstitial loaded");
		OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd() {
		StandIn.Say("[ads] interstitial shown");
		OnInterstitialClosed();
	}

	public static void StartInterstitialAd() {
		LoadInterstitialAd();
		ShowInterstitialAd();
	}
}

namespace SA.Android.GMS.Ads {
	public class AndroidAdMobController {
		public string rewardedVideoAdUnitId;
		public event Action OnRewardedVideoLoaded = delegate { }, OnRewardedVideoAdClosed = delegate { };

		public void SetRewardedVideoAdUnitID(string id) {
			rewardedVideoAdUnitId = id;
			StandIn.Say("[ads] rewarded unit " + id);
		}

		public void LoadRewardedVideo() {
			StandIn.Say("[ads] rewarded video loaded");
			OnRewardedVideoLoaded();
		}

		public void ShowRewardedVideo() {
			StandIn.Say("[ads] rewarded video shown");
			OnRewardedVideoAdClosed();
		}
	}
}
