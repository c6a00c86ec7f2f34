/*
 * Shows full-screen interstitial ads on Android through AdMob and Chartboost from a single
 * persistent object reached through instance. Awake keeps the first copy and runs Init, which
 * picks the AdMob unit and turns interstitials on or off before Start requests the first ads.
 * Callers ask for an ad through DisplayInterstitial. It applies the mail-count gate and the
 * refresh interval, then picks a network at random, weighted by chartboostPriority. Game time is
 * frozen while an ad is shown and resumed when the app comes back from pause. The Chartboost share
 * comes from a remote JSON file and is kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class IDAdsManager : MonoBehaviour
{
    // Time between showing ad
    public float interstitialAdRefreshTime = 120.0f;
    // How many emails user has to read to enable ads
	public int readedMailRequired = 5;
	
	/// <summary>
	/// Negative infinity makes the elapsed time in DisplayInterstitial infinite, so the refresh
	/// interval never holds back the first ad.
	/// </summary>
	private double interstitialShowTime = double.NegativeInfinity;
	
	private float interstitialTimer;
	
	/// <summary>
	/// Chance from 0 to 1 that DisplayInterstitial picks Chartboost; it is set only in Start, from
	/// PlayerPrefs.
	/// </summary>
	private float chartboostPriority;
	
	private bool adsDisabled = false;
	
	private bool showInterstitial = false;
	
	/// <summary>
	/// Cached result of IsInterstitialAllowed. The show methods recompute it while it is false, and
	/// once true it stays true until DisableAds.
	/// </summary>
	private bool interstitialAllowed = false;
	
	/// <summary>
	/// Set when an ad freezes Time.timeScale; OnApplicationPause uses it to know the time scale
	/// must be restored.
	/// </summary>
	private bool interstitialVisible = false;
	
    public static IDAdsManager instance;

	// Settings
	// IPAD
	private string publisherIdIPAD = "YOUR_ADMOB_IPAD_AD_UNIT_ID";
	
	// IPHONE
	private string publisherIdIPHONE = "YOUR_ADMOB_IPHONE_AD_UNIT_ID";

	// Interstitial options
	private string mediationInterstitialIPAD = "YOUR_ADMOB_IPAD_AD_UNIT_ID";
	private string mediationInterstitialIPHONE = "YOUR_ADMOB_IPHONE_AD_UNIT_ID";	
	private string mediationInterstitial = "";

	private string publisherAndroid = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	private string mediationAndroidInterstitial = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	
	private string chartboostAppIdIOS = "YOUR_CHARTBOOST_IOS_APP_ID";
    private string chartboostAppSignatureIOS = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
	
	private string chartboostAppIdAndroid = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    private string chartboostAppSignatureAndroid = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
	
	private string adsProvidersURL = "http://server.example/news/ads_pottery_lite_android.json";


    void Awake()
    {
        // Keeps one manager across scene loads: a later copy destroys its own GameObject and never
        // reaches Init.
        if(instance != null)
		{
            Destroy(gameObject);
            return;
		}
		
        DontDestroyOnLoad(gameObject);
        instance = this;
		
		// Running Init in Awake sets mediationInterstitial and showInterstitial before Start uses
		// them to request the first interstitial.
		Init(true);
    }


    // Use this for initialization
    void Start()
    {
		if (adsDisabled)
			return;
	
		// Interstitial ads
		if (showInterstitial)
		{
			AdMobAndroid.destroyBanner();
			interstitialAllowed = IsInterstitialAllowed();
			
			RequestInterstital();
		}	
		
		ChartboostAndroid.cacheInterstitial("default");
		
		// Reads the value saved by an earlier UpdateAdsProviders run, so a value fetched in this
		// session only applies from the next Start. Clamp01 keeps it in 0..1.
		chartboostPriority = Mathf.Clamp01(PlayerPrefs.GetFloat("chartboostPriority", 0));
		
		StartCoroutine(UpdateAdsProviders());
    }
	
	
	
	public void Init(bool enable)
	{
		adsDisabled = !enable;
		
		
		if (adsDisabled)
			return;

		
		ChartboostAndroid.init(chartboostAppIdAndroid, chartboostAppSignatureAndroid, true);
		ChartboostAndroid.setImpressionsUseActivities(true);

		mediationInterstitial = mediationAndroidInterstitial;
		
		
		// Interstitials are on only when an AdMob unit id is set; an empty id leaves
		// showInterstitial false.
		showInterstitial = (mediationAndroidInterstitial.Length > 0);

	}
	
	
	
	private void OnEnable()
	{
		AdMobAndroidManager.receivedAdEvent += EvReceivedAd;
		AdMobAndroidManager.failedToReceiveAdEvent += EvFailedToReceiveAd;
		AdMobAndroidManager.interstitialReceivedAdEvent += EvInterstitialReceivedAd;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += EvInterstitialFailedToReceiveAd;
		AdMobAndroidManager.interstitialPresentingScreenEvent += EvInterstitialPresentingScreen;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += EvInterstitialLeavingApplication;
		AdMobAndroidManager.interstitialDismissingScreenEvent += EvInterstitialDismissingScreen;


		// Each handler added here is removed in OnDisable, so the static events stop calling this
		// manager once it is disabled.
		ChartboostAndroidManager.didFailToLoadUrlEvent += didFailToLoadUrl;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToCacheInterstitial;
		ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitial;
		ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitial;

	}

	
	
	private void OnDisable()
	{
		AdMobAndroidManager.receivedAdEvent -= EvReceivedAd;
		AdMobAndroidManager.failedToReceiveAdEvent -= EvFailedToReceiveAd;
		AdMobAndroidManager.interstitialReceivedAdEvent -= EvInterstitialReceivedAd;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= EvInterstitialFailedToReceiveAd;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= EvInterstitialPresentingScreen;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= EvInterstitialLeavingApplication;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= EvInterstitialDismissingScreen;


		ChartboostAndroidManager.didFailToLoadUrlEvent -= didFailToLoadUrl;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent -= didFailToCacheInterstitial;
		ChartboostAndroidManager.didCacheInterstitialEvent -= didCacheInterstitial;
		ChartboostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitial;
	}
	
	
	
    public void OnApplicationPause(bool isPaused)
    {
        if (!isPaused)
        {
            // Showing an ad froze game time, and returning to the app is treated as the end of
            // that ad, so time resumes here.
            if(interstitialVisible == true)
            {
                Time.timeScale = 1.0f;
                interstitialVisible = false;            
            }
            // Each resume also refills the preloaded ads for both networks.
            RequestInterstital();
        }
    }
	
	
    public void RequestInterstital()
    {
		if (adsDisabled)
			return;
		
		// Requests only what is missing, so repeated calls do not reload an ad that is already
		// waiting.
		if (!IsInterstitalReady_AdMob())
			AdMobAndroid.requestInterstital(mediationInterstitial);

		if (!ChartboostAndroid.hasCachedInterstitial("default"))
			ChartboostAndroid.cacheInterstitial("default");
    }
	
	
    public void DisplayInterstitial()
    {
		if (!AdsAllowed())
			return;
		
		// At most one ad per interstitialAdRefreshTime, counted from interstitialShowTime.
		if (Time.realtimeSinceStartup - interstitialShowTime < interstitialAdRefreshTime)
			return;
		
		// Example: with chartboostPriority 0.3, a Random.value of 0.3 or less picks Chartboost,
		// about 30% of calls; a priority below float.Epsilon always picks AdMob.
		if (chartboostPriority >= float.Epsilon && UnityEngine.Random.value <= chartboostPriority)
			ShowInterstitial_Chartboost();
		else
			ShowInterstitial_AdMob();
    }
	
	
	public void ShowInterstitial_AdMob()
	{
		if (adsDisabled)
			return;
			
		// Update interstitial state (if ads enabled in menu)
		if (!interstitialAllowed)
		{
			interstitialAllowed = IsInterstitialAllowed();

			// Preloads as soon as ads become allowed, so a later call has an ad ready.
			if (interstitialAllowed && !IsInterstitalReady_AdMob())
				RequestInterstital();
		}
		
		
		// Show interstitial, if possible
		if (interstitialAllowed)
		{
            // With no loaded ad, nothing is shown and interstitialShowTime is left unchanged, so
            // the next call may try again at once after the load request.
            if(IsInterstitalReady_AdMob()) 
            {
                interstitialVisible = true;
                Time.timeScale = 0.0f;
            	AdMobAndroid.displayInterstital();
	            // DisplayInterstitial measures the refresh interval from this stamp.
	            interstitialShowTime = Time.realtimeSinceStartup;
			}
			else
			{
				RequestInterstital();
			}
		}

	}		
		
	
	private bool IsInterstitalReady_AdMob()
	{
		return AdMobAndroid.isInterstitalReady();
	}
	
	
	public bool AdsAllowed()
	{
		// Compares against one less than the requirement: with readedMailRequired 5, ads start
		// once MaxMail reaches 4.
		return SaveGame.MaxMail >= (readedMailRequired - 1);
	}
	
	
	public bool IsInterstitialAllowed()
	{
		return AdsAllowed() && showInterstitial;
	}
	
	
	/// <summary>
	/// After this, the show and request methods return early until Init(true) runs again.
	/// </summary>
	public void DisableAds()
	{
		adsDisabled = true;
		showInterstitial = false;
		interstitialAllowed = false;
	}
	

    // Call backs

    void EvReceivedAd()
    {
    }

    void EvFailedToReceiveAd(string error)
    {
    }

    void EvInterstitialReceivedAd()
    {
    }

    void EvInterstitialFailedToReceiveAd(string error)
    {
    }

    void EvInterstitialPresentingScreen()
    {
    }

    void EvInterstitialLeavingApplication()
    {
    }

    void EvInterstitialDismissingScreen()
    {
    }
	

	/// <summary>
	/// Writes chartboostPriority to PlayerPrefs only when the download has no error and the text
	/// decodes to a JSON object. A missing key rewrites the current value. Decode or conversion
	/// errors fall into the empty catch and leave the stored value as it was.
	/// </summary>
	IEnumerator UpdateAdsProviders()
	{
		WWW www = new WWW(adsProvidersURL);
		
		yield return www;
		
		if (www.error == null)
		{
			try
			{
				Hashtable ht = (Hashtable)MiniJSON.jsonDecode(www.text);
				if (ht != null) 
				{
					float priority = chartboostPriority;

					if (ht.ContainsKey("chartboostPriority"))
					{
						// A value that cannot be read as a number throws here and ends in the
						// empty catch.
						float value = (float)System.Convert.ToDouble(ht["chartboostPriority"]);
						priority = Mathf.Clamp01(value);
					}
					PlayerPrefs.SetFloat("chartboostPriority", priority);
				}
				
			}
			catch
			{
			}
		}
		
	}


	void ShowInterstitial_Chartboost()
	{
		if (adsDisabled)
			return;
			
		// Update interstitial state (if ads enabled in menu)
		if (!interstitialAllowed)
		{
			interstitialAllowed = IsInterstitialAllowed();

			if (interstitialAllowed)
				ChartboostAndroid.cacheInterstitial("default");
		}
		
		
		// Show interstitial, if possible
		if (IsInterstitialAllowed())
		{
		    if (ChartboostAndroid.hasCachedInterstitial("default"))
		    {
		        // Example: an ad shown at 100 s stamps 130 s, so with a 120 s interval
		        // DisplayInterstitial refuses until 250 s, unless didFinishInterstitial restamps
		        // when the ad ends.
		        interstitialVisible = true;
		        Time.timeScale = 0f;
				
				// Calculate time left to interstitialAdRefreshTime after next show time (at the end of video)
				interstitialShowTime = Time.realtimeSinceStartup + 30f;
				
		        ChartboostAndroid.showInterstitial("default"); // show interstitial
		    }
		    else
		    {
		        ChartboostAndroid.cacheInterstitial("default");
		    }
		}		
	}
	
	
	
	void didCacheInterstitial(string msg)
	{
		Log("didCacheInterstitial");
	}

	
	void didFailToLoadInterstitial(string msg)
	{
		Log("didFailToLoadInterstitial");
	}

	
	void didFailToLoadUrl(string msg)
	{
		Log("didFailToLoadUrl");
	}

	
	void didFailToCacheInterstitial(string msg)
	{
		Log("didFailToCacheInterstitial");
	}

	
	void didFinishInterstitial(string location, string action)
	{
		// Restarts the refresh interval from the moment the ad closed and preloads the next
		// Chartboost ad.
		interstitialShowTime = Time.realtimeSinceStartup;
		ChartboostAndroid.cacheInterstitial("default");
	}	
	
	/// <summary>
	/// Calls to Log are dropped at build time unless ENABLE_LOGS is defined, and their arguments
	/// are then never evaluated.
	/// </summary>
	[Conditional("ENABLE_LOGS")]
	void Log(string log)
	{
		UnityEngine.Debug.Log("AdsManager: " + log);
	}	
}
