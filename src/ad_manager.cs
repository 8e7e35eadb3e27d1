/*
 * Drives interstitial and rewarded video ads through UM_AdManager and AndroidAdMobController. A
 * shared counter starts at a random value in Awake and rises on a timer and on each start or show
 * request. An interstitial is requested only once that counter reaches interstitialDelayCount, and
 * closing one resets the counter. Each rewarded ad is tagged with an id. When it closes, every
 * rewardedAdSetup entry with that id gets a SendMessage call. Start relies on Awake having set
 * instance, and it subscribes the load and close handlers that keep the loaded flags current.
 */
using UnityEngine;

using SA.Android.FB;
using SA.Android.App;
using SA.Android.GMS.Ads;
using System;
using System.Collections;

public class ad_manager : MonoBehaviour
{
    
		public static ad_manager instance;
		public bool use_interstitialAd = true;
		/// <summary>
		/// Threshold the counter must reach before an interstitial is started or shown.
		/// </summary>
		public int interstitialDelayCount = 6;
		public bool bl_autoReloadInterstitialAd;
		private int interstitialCurrentCount;
		/// <summary>
		/// Seconds between timer increments; with 20, the counter gains one every 20 seconds of
		/// running time.
		/// </summary>
		public int interstitialCountTime = 20;

		public bool bl_autoReloadRewardedAd;
		public string RewardedAdUnitId_android;
		public string RewardedAdUnitId_ios;
		[HideInInspector]
		public string currentId;
		[HideInInspector]
		public bool bl_interstitialLoaded;
		[HideInInspector]
		public bool bl_rewardedLoaded = false;
		[HideInInspector]
		public bool bl_rewardedStarted = false;

		public adsFlow[] rewardedAdSetup;

		void Awake() {
			instance = GetComponent<ad_manager> ();


			// The int overload excludes the upper bound, so with a delay count of 6 the counter
			// starts between 0 and 5. Starting at 5, the next show request reaches 6 and shows an
			// ad.
			interstitialCurrentCount = UnityEngine.Random.Range (0, interstitialDelayCount);
		}

		void Start()
		{
				SA.Pattern.Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(RewardedAdUnitId_android);

				if (bl_autoReloadInterstitialAd) {
						loadInterstitialAd();
				}
                
				UM_AdManager.Init();

                
				UM_AdManager.OnInterstitialLoaded += onInterstitialLoaded;
				UM_AdManager.OnInterstitialClosed += onInterstitialClosed;
				
				SA.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += onRewardedLoaded;
				SA.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += onRewardedClosed;

				StartCoroutine (co_countTimer ());
		}


		/// <summary>
		/// Runs for as long as the component's coroutines run, so elapsed time also counts toward
		/// the next interstitial.
		/// </summary>
		IEnumerator co_countTimer(){
				while (true) {
						yield return new WaitForSeconds(interstitialCountTime);
						interstitialCurrentCount ++;
						print(interstitialCurrentCount);
				}
		}

		/// <summary>
		/// Nothing here resets the counter. Only onInterstitialClosed does, so every call until
		/// then also passes the threshold.
		/// </summary>
		public void startInterstitialAd(){
				if (use_interstitialAd == false) {
						return;
				}
				
				interstitialCurrentCount ++;
				
				if (interstitialCurrentCount >= interstitialDelayCount) {
						print("adstart");
						UM_AdManager.StartInterstitialAd();
			
				}
		}

		/// <summary>
		/// Loading is only requested here; the video is shown from onRewardedLoaded because
		/// bl_rewardedStarted is set.
		/// </summary>
		public void startRewardedAd(string id){
				currentId = id;
				bl_rewardedStarted = true;
				SA.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
	
		}
	
		/// <summary>
		/// The load is requested even when an interstitial is already loaded; the flag only decides
		/// whether the log line is printed.
		/// </summary>
		public void loadInterstitialAd(){

				if (use_interstitialAd == false) {
						return;
				}
                
				if (bl_interstitialLoaded == false) {
						print("adload");
				}

				UM_AdManager.LoadInterstitialAd();
		}
	
		public void loadRewardedAd(){
				if (bl_rewardedLoaded == false) {
						SA.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
				}
		}
	
		/// <summary>
		/// Same counter gating as startInterstitialAd; game calls this each time the game enters
		/// the ready state.
		/// </summary>
		public void showInterstitialAd()
		{
				if (use_interstitialAd == false)
				{
						return;
				}

				interstitialCurrentCount ++;
				print("adCount : " + interstitialCurrentCount);
				if (interstitialCurrentCount >= interstitialDelayCount) {
						print("adshow");
						UM_AdManager.ShowInterstitialAd();
				}

		}

		/// <summary>
		/// currentId must be set before the video plays, so the close handler rewards the matching
		/// entries.
		/// </summary>
		public void showRewardedAd(string id){

				currentId = id;
				SA.Pattern.Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
		}


		private void onInterstitialLoaded() {
				bl_interstitialLoaded = true;
		}
		
		private void onRewardedLoaded() {
				bl_rewardedLoaded = true;
				// The flag is cleared before showing, so a later auto-reload finishes loading
				// without showing a video by itself.
				if (bl_rewardedStarted) {
						bl_rewardedStarted = false;
						SA.Pattern.Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
				}
		}


		public void onInterstitialClosed() {
				bl_interstitialLoaded = false;
				if (bl_autoReloadInterstitialAd) {
						loadInterstitialAd();
				}
				// Resetting to 0 means the next interstitial needs the full delay count again,
				// from requests or from the timer.
				interstitialCurrentCount = 0;
		}

		public void onRewardedClosed() {
				bl_rewardedLoaded = false;
			
				// Every entry whose id matches receives its call, so duplicate ids fire several
				// callbacks for one ad.
				for (int i=0; i<rewardedAdSetup.Length; i++) {
						if(rewardedAdSetup[i].id == currentId){
								rewardedAdSetup[i].target.SendMessage(rewardedAdSetup[i].func);
						}
				}
				if (bl_autoReloadRewardedAd) {
						loadRewardedAd();
				}
		}
}
