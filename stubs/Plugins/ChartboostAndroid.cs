// Stand-in for the Chartboost Android plug-in (the ad SDK is not rebuilt): caching makes one
// interstitial ready for its location, showing it uses it up and says so on the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChartboostAndroid
{
	static HashSet<string> cached = new HashSet<string>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { Debug.Log("Chartboost: started"); }

	public static void setImpressionsUseActivities(bool useActivities) { }

	public static void cacheInterstitial(string location)
	{
		cached.Add(location);
		if (ChartboostAndroidManager.didCacheInterstitialEvent != null) ChartboostAndroidManager.didCacheInterstitialEvent(location);
	}

	public static bool hasCachedInterstitial(string location) { return cached.Contains(location); }

	public static void showInterstitial(string location)
	{
		if (cached.Remove(location)) Debug.Log("Chartboost: interstitial shown at " + location);
	}
}

public class ChartboostAndroidManager
{
	public static Action<string> didFailToLoadUrlEvent;
	public static Action<string> didFailToCacheInterstitialEvent;
	public static Action<string> didCacheInterstitialEvent;
	public static Action<string, string> didFinishInterstitialEvent;
}
