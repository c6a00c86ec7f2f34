/*
 * Runs the game from a named scene with Host.Start, advances it with Do scripts of timed commands
 * (wait, screen, mouse, send, pause, resume), then checks scene objects, Player.level, PlayerPrefs
 * and the ad plugin calls. The tests cover the splash loader, the light, mouse-driven touches and
 * the interstitial ad flow.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashSizesTheLogoAndLoadsPotteryAfterOneSecond()
	{
		Host.Start("Loader");
		Transform logo = GameObject.Find("Logo").transform;
		Assert.Equal("(0.28, 0.25, 0)", logo.localScale.ToString());
		Do("wait 0.5; screen 720 1280; wait 0.1");
		Assert.Equal("(0.5, 0.14, 0)", logo.localScale.ToString());
		Assert.Contains("Analytics: session started", log.ToString());
		// A machine with under 2 cores or under 512 MB of memory expects no anti-aliasing. Any
		// other machine, such as 4 cores with 8192 MB, expects 2.
		Assert.Equal(SystemInfo.processorCount < 2 || SystemInfo.systemMemorySize < 512 ? 0 : 2, QualitySettings.antiAliasing);
		// After 0.95 s the Loader is still up. After 1.05 s Pottery is loaded, which brackets the
		// one-second delay.
		Do("wait 0.35");
		Assert.Equal("Loader", Player.level);
		Do("wait 0.1");
		Assert.Equal("Pottery", Player.level);
	}

	[Fact]
	public void LightIntensityIsSetAtStart()
	{
		Host.Start("Pottery");
		Do("wait 0.1");
		Assert.Equal(1.15f, Find<Light>("Light").intensity);
	}

	[Fact]
	public void MouseGivesOneFauxTouchBeganMovedEnded()
	{
		Host.Start("Pottery");
		Do("mouse 10 20; down; wait 0.01");
		Assert.Single(Input3.touches);
		Assert.True(Input3.ButtonDown(0));
		Do("wait 0.01");
		Assert.True(Input3.Button(0));
		Do("up; wait 0.01");
		Assert.True(Input3.ButtonUp(0));
		Assert.Single(Input3.touches);
	}

	[Fact]
	public void AdsAreSetUpOnceAndShownAfterEnoughMailsWithTimeStopped()
	{
		Host.Start("Loader");
		IDAdsManager ads = IDAdsManager.instance;
		Do("wait 1.1");
		Assert.Equal("Pottery", Player.level);
		// Checks that the ads manager made in Loader is the only one and is still the same
		// instance after Pottery loads.
		Assert.Single(Object.FindObjectsOfType(typeof(IDAdsManager)));
		Assert.Same(ads, IDAdsManager.instance);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("chartboostPriority"));

		// Before MaxMail is lowered, this request shows no ad: time keeps running and the AdMob
		// interstitial stays ready.
		Do("send Ads DisplayInterstitial; wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(AdMobAndroid.isInterstitalReady());

		// The priority read at start was 0: AdMob's ad shows, never Chartboost's.
		SaveGame.MaxMail = 4;
		Do("send Ads DisplayInterstitial; wait 0.1");
		// A shown ad sets timeScale to 0 and uses up AdMob's interstitial. Pause then resume
		// starts time again.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(AdMobAndroid.isInterstitalReady());
		Assert.True(ChartboostAndroid.hasCachedInterstitial("default"));
		Do("pause; resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(AdMobAndroid.isInterstitalReady());

		// The next ad waits out interstitialAdRefreshTime from the last one.
		Do("send Ads DisplayInterstitial");
		// A request right after an ad shows nothing. One made 120 s later does.
		Assert.Equal(1f, Time.timeScale);
		Do("wait 120; send Ads DisplayInterstitial");
		Assert.Equal(0f, Time.timeScale);
		Do("pause; resume");

		Do("send Ads DisableAds; send Ads DisplayInterstitial");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StoredPriorityOneShowsChartboost()
	{
		PlayerPrefs.SetFloat("chartboostPriority", 1);
		SaveGame.MaxMail = 4;
		Host.Start("Loader");
		Do("wait 0.1; send Ads DisplayInterstitial");
		Assert.Equal(0f, Time.timeScale);
		// With priority 1, the ad comes from Chartboost and uses its cached interstitial.
		Assert.False(ChartboostAndroid.hasCachedInterstitial("default"));
	}

	[Theory]
	[InlineData(null)]
	[InlineData("{ \"chartboostPriority\": ")]
	public void AdsServerMissingOrBadLeavesThePriority(string file)
	{
		WWW.root = Directory.CreateTempSubdirectory("www").FullName;
		if (file != null)
		{
			Directory.CreateDirectory(Path.Combine(WWW.root, "server.example/news"));
			File.WriteAllText(Path.Combine(WWW.root, "server.example/news/ads_pottery_lite_android.json"), file);
		}
		PlayerPrefs.SetFloat("chartboostPriority", 0.2f);
		Host.Start("Loader");
		Do("wait 0.5");
		// Neither case changes the stored priority.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("chartboostPriority"));
	}
}
