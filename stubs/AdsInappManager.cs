// Stand-in for the ad networks (Chartboost, Leadbolt, Unity Ads) and the store pages: it prints what it would show.
// No network has a video here, unless a test's own call makes one available.
using System;
using UnityEngine;

public class AdsInappManager : MonoBehaviour {

	public bool videoAvailable;

	public void showInterstitialAd () { Console.WriteLine("Ads: interstitial ad"); }
	public void showVideoAd () { Console.WriteLine("Ads: video ad"); }
	public void showMoreApps () { Console.WriteLine("Ads: more apps"); }
	public void showRateUs () { Console.WriteLine("Ads: rate us"); }

	public bool _isChartboostHasRewardedVideo () { return videoAvailable; }
	public bool isLeadboltVideoAvailable () { return videoAvailable; }
	public bool isUnityAdsVideoAvailable () { return videoAvailable; }
}
