// Stand-ins for the ad services, which are not rebuilt: Unity Ads' Advertisement and the game's ad manager
// AdsTest (AdMob, Chartboost, more apps). Each call logs what it would show and does nothing else.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() => true;

		public static void Show() => Debug.Log("Unity ad");
	}
}

public class AdsTest
{
	public static AdsTest Instance = new AdsTest();

	public void InitializAds() => Debug.Log("Ads initialized");

	public void _ShowAdmobIntertitial() => Debug.Log("AdMob interstitial");

	public void _ShowChartboostIntertitial() => Debug.Log("Chartboost interstitial");

	public void MoreApps() => Debug.Log("More apps");
}
