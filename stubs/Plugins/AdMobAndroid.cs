// Stand-in for the AdMob Android plug-in (the ad SDK is not rebuilt): a request makes one
// interstitial ready, showing it uses it up and says so on the console.
using System;
using UnityEngine;

public class AdMobAndroid
{
	static bool interstitialReady;

	public static void destroyBanner() { }

	public static void requestInterstital(string adUnitId)
	{
		interstitialReady = true;
		if (AdMobAndroidManager.interstitialReceivedAdEvent != null) AdMobAndroidManager.interstitialReceivedAdEvent();
	}

	public static bool isInterstitalReady() { return interstitialReady; }

	public static void displayInterstital()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Debug.Log("AdMob: interstitial shown");
		if (AdMobAndroidManager.interstitialPresentingScreenEvent != null) AdMobAndroidManager.interstitialPresentingScreenEvent();
	}
}

public class AdMobAndroidManager
{
	public static Action receivedAdEvent;
	public static Action<string> failedToReceiveAdEvent;
	public static Action interstitialReceivedAdEvent;
	public static Action<string> interstitialFailedToReceiveAdEvent;
	public static Action interstitialPresentingScreenEvent;
	public static Action interstitialLeavingApplicationEvent;
	public static Action interstitialDismissingScreenEvent;
}
