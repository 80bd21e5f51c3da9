// The ads (Ads) against the ad stand-ins, where no ad is ever ready: each chain runs to its fallbacks.
using System;
using System.Linq;
using UnityHost;
using Xunit;

public class AdsTests : GameTest
{
	const string Load = "+++loadadmob", New = "AdMob.InterstitialAd(" + Ads.INTERSID + ")", LoadAd = "AdMob.InterstitialAd.LoadAd(" + Ads.INTERSID + ")",
		NotLoaded = "AdMob.InterstitialAd.IsLoaded(" + Ads.INTERSID + ") -> False", NoCb = "Chartboost.hasInterstitial(Default) -> False",
		CacheCb = "Chartboost.cacheInterstitial(Default)", ShowInter = "+++showadmobinter", Destroyed = "AdMob.InterstitialAd.Destroy(" + Ads.INTERSID + ")";
	readonly Ads ads;

	public AdsTests()
	{
		LoadMenuScene();
		ads = Ads.ads;
	}

	/// <summary>
	/// Returns only the lines logged during the call: it counts the log first and skips that many
	/// afterwards, which relies on the log only growing.
	/// </summary>
	static string[] Calls(Action call)
	{
		int n = World.Log.Count;
		call();
		return World.Log.Skip(n).ToArray();
	}

	[Fact]
	public void StartShowsTheAdsAndLoadsTheFirstInterstitial()
	{
		// The start sequence is the seven lines from "+++start" on, in order, ending with the
		// first interstitial being created and loaded.
		Assert.Equal(new[] { "+++start", "Adunion4Unity.ShowMaskLogo()", "Adunion4Unity.ShowBanner(8)", "Adunion4Unity.ShowFullScreenAd(10)", Load, New, LoadAd },
			World.Log.SkipWhile(l => l != "+++start").Take(7));
	}

	[Fact]
	public void TheFirstLoadedInterstitialEndsTheLoadingScreenHalfASecondLaterOnce()
	{
		// Nothing raises OnAdLoaded here, so the handler is called by hand; at 0.4 s the loading
		// screen is still up, and by 0.6 s the menu has replaced it.
		ads.HandleInterstitialLoaded2(null, EventArgs.Empty);
		World.Run(0.4f);
		Assert.True(Loading.loadScript.loadObj.activeSelf);
		World.Run(0.2f);
		Assert.False(Loading.loadScript.loadObj.activeSelf);
		Assert.True(Menu.menuScript.menuObj.activeSelf);
		Assert.Equal(GameState.MENU, GameR.gameState);

		Tap(Menu.menuScript.menuObj, "Play");
		// A second loaded event after Play must not bring anything back: five seconds later the
		// menu is still hidden and showAdsCount is still 1.
		ads.HandleInterstitialLoaded2(null, EventArgs.Empty);
		World.Run(5);
		Assert.False(Menu.menuScript.menuObj.activeSelf);
		Assert.Equal(1, Ads.showAdsCount);
	}

	[Fact]
	public void ShowAllAdsFallsBackToChartboostAndLoadsAnotherInterstitial()
	{
		Assert.Equal(1, ads.getShowAdsIndex());
		// With no AdMob ad and no Chartboost ad ready, showAllAds caches a Chartboost interstitial
		// and creates a fresh AdMob one.
		Assert.Equal(new[] { "+++showaddads", ShowInter, NotLoaded, NoCb, CacheCb, New, LoadAd }, Calls(ads.showAllAds));
		Assert.Equal(1, Ads.showAdsCount);
		// By index 1, IsLoaded is checked twice and the old interstitial is destroyed before the
		// new one is created.
		Assert.Equal(new[] { "+++showallads index", ShowInter, NotLoaded, NotLoaded, NoCb, CacheCb, Destroyed, New, LoadAd }, Calls(() => ads.ShowAllAdsByIndex(1)));
	}

	[Fact]
	public void TheOtherAdCallsRunTheirChains()
	{
		Assert.Equal(new[] { "+++showallads index", NotLoaded, Load, Destroyed, New, LoadAd, NoCb, ShowInter, NotLoaded, NoCb, CacheCb, New, LoadAd, CacheCb },
			Calls(() => ads.ShowAllAdsByIndex(0)));
		// Starts true, so the check below shows that the call itself answered false.
		bool shown = true;
		Assert.Equal(new[] { NotLoaded, NotLoaded, Destroyed, New, LoadAd }, Calls(() => shown = ads.showAdMobInterstitialOnly()));
		Assert.False(shown);
		Assert.Equal(new[] { NotLoaded, NotLoaded, Load, Destroyed, New, LoadAd, NoCb, CacheCb }, Calls(ads.showChartboostOnly));
		Assert.Equal(new[] { "+++showadmob", "AdMob.BannerView(" + Ads.BANNERID + ", Banner, Bottom)", "AdMob.BannerView.LoadAd(" + Ads.BANNERID + ")" }, Calls(ads.showAdmob));
		Assert.Equal(new[] { "+++showbanner", "Adunion4Unity.ShowBanner(8)" }, Calls(ads.displayAdmob));
		Assert.Equal(new[] { "Adunion4Unity.CloseBanner()" }, Calls(ads.hideAdmob));
		// Only the count is checked: the test call leaves exactly one log line.
		Assert.Single(Calls(ads.showChartboostTest));
	}
}
