/*
 * Shows ads from three sources: banners and a full-screen ad through Adunion4Unity, AdMob
 * interstitials, and Chartboost interstitials. AdMob interstitials rotate through three static
 * slots, and showing an ad from one slot starts a fresh load in another. When no AdMob slot is
 * ready, the code falls back to Chartboost and starts loading the spare slot. All state is static
 * and shared. Start must run first, because it creates the primary slot that the show methods read
 * without a null check.
 */
using UnityEngine;

public class Ads : MonoBehaviour {
	public const string BANNERID = "ca-app-pub-0000000000000000/0000000000";
	public const string INTERSID = "ca-app-pub-0000000000000000/1111111111";
	/// <summary>
	/// Set in Start to the running component.
	/// </summary>
	public static Ads ads;
	public static bool HasPlayedGame = false;
	public static bool LoadingAdsShowed = false;
	public static GoogleMobileAds.Api.BannerView _bannerView = null;
	static GoogleMobileAds.Api.InterstitialAd interstitial;
	static GoogleMobileAds.Api.InterstitialAd interstitial2;
	static GoogleMobileAds.Api.InterstitialAd interstitial0;
	/// <summary>
	/// Cleared by the first load of the primary slot, so the loading-screen hide and the counter
	/// bump happen once.
	/// </summary>
	public static bool bFirst = true;
	/// <summary>
	/// While this is 0, showAllAds and getShowAdsIndex force AdMob (index 1).
	/// </summary>
	public static int showAdsCount = 0;
	/// <summary>
	/// Last chosen source: 0 for Chartboost, 1 for AdMob, and -1 until a choice is made.
	/// </summary>
	public static int rV = -1;
	static int show3Ads = -1;

	// Use this for initialization
	void Start () {
		Debug.Log ("+++start");
		ads = this;
		Adunion4Unity.Instance.ShowMaskLogo ();
		Adunion4Unity.Instance.ShowBanner ("8");
		Adunion4Unity.Instance.ShowFullScreenAd ("10");
		loadAdMobInterstitial ();
	}
	
	// Update is called once per frame
	void Update () {}

	public void showAdmob() {
		Debug.Log ("+++showadmob");

		try{
			// Any exception from creating or loading the banner is caught and ignored, so the
			// caller sees no failure.
			_bannerView = new GoogleMobileAds.Api.BannerView (BANNERID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ()
				.Build ();
			_bannerView.LoadAd (request);
		} catch(System.Exception) {
		}
	}

	public void loadAdMobInterstitial() {
		Debug.Log ("+++loadadmob");
		// The old ad is destroyed before a new one replaces it in the slot.
		if (interstitial != null) interstitial.Destroy ();
		interstitial = new GoogleMobileAds.Api.InterstitialAd (INTERSID);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ()
			.Build ();
		interstitial.LoadAd (request);
		// Only the primary slot reports loading, and that report drives HandleInterstitialLoaded2.
		interstitial.OnAdLoaded += HandleInterstitialLoaded2;
	}

	public void loadAdMobInterstitial2() {
		Debug.Log ("+++loadadmob2");
		if (interstitial2 != null) interstitial2.Destroy ();
		interstitial2 = new GoogleMobileAds.Api.InterstitialAd (INTERSID);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ()
			.Build ();
		interstitial2.LoadAd (request);
	}

	/// <summary>
	/// interstitial is read without a null check, so loadAdMobInterstitial must already have run.
	/// </summary>
	bool CheckInterstitialLoaded() {
		if (interstitial.IsLoaded ()) {
			return true;
		}
		if (interstitial2 != null && interstitial2.IsLoaded ()) {
			return true;
		}
		if (interstitial0 != null && interstitial0.IsLoaded ()) {
			return true;
		}
		return false;
	}
	
	public void showAdMobInterstitial() {
		Debug.Log ("+++showadmobinter");
		// Slots are tried in the order primary, secondary, spare. Showing from the primary refills
		// the secondary, and showing from either other slot refills the primary.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			loadAdMobInterstitial2 ();
		} else if (interstitial2 != null && interstitial2.IsLoaded ()) {
			interstitial2.Show ();
			loadAdMobInterstitial ();
		} else if (interstitial0 != null && interstitial0.IsLoaded ()) {
			interstitial0.Show ();
			loadAdMobInterstitial ();
		} else {		// chartboost
			if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
			{
				ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
				rV = 0;
			}
			ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
			if (interstitial0 != null) interstitial0.Destroy ();
			interstitial0 = new GoogleMobileAds.Api.InterstitialAd (INTERSID);
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ()
				.Build ();
			interstitial0.LoadAd (request);
		}
	}

	public void HandleInterstitialLoaded2 (object sender, System.EventArgs args)
	{
		// For example, when bFirst is true and showAdsCount is 0, they become false and 1, after
		// which showAllAds may pick Chartboost.
		if (bFirst) {
			bFirst = false;
			showAdsCount ++;
			Loading.loadScript.HideLoadingDeleay ();
		}
	}

	public void HandleInterstitialLoaded (object sender, System.EventArgs args)
	{
	}

	public void showAllAds() {
		Debug.Log ("+++showaddads");
		// Random.Range with int arguments excludes the maximum, so rV is 0 or 1. While
		// showAdsCount is 0, rV is forced to 1.
		rV = Random.Range (0, 2); 
		if (showAdsCount == 0) {
			rV = 1;
		}
		switch (rV) {
		case 0 :
			showChartboost ();
			break;
		case 1 :
			showAdMobInterstitial ();
			break;
		default :
			showAdMobInterstitial ();
			break;
		}
		showAdsCount ++;
	}

	/// <summary>
	/// Makes the same choice as showAllAds but shows nothing and leaves showAdsCount unchanged. The
	/// result can be passed to ShowAllAdsByIndex.
	/// </summary>
	public int getShowAdsIndex() {
		rV = Random.Range (0, 2); 
		if (showAdsCount == 0) {
			rV = 1;
		}
		return rV;
	}

	public void ShowAllAdsByIndex(int index) {
		Debug.Log ("+++showallads index");
		switch (index) {
		case 0 :
			showChartboost ();
			break;
		case 1 :
			showAdMobInterstitial ();
			break;
		default :
			showAdMobInterstitial ();
			break;
		}
	}

	public void showChartboostTest() {
		// Chooses a rewarded video or an interstitial with even odds.
		int r = UnityEngine.Random.Range (0, 2);
		if (r == 1) {
			ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.Default);
		} else {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		}
	}
	
	public void showChartboost() {
		// A primary reload starts when no AdMob slot is ready.
		if (!CheckInterstitialLoaded ()) {
			loadAdMobInterstitial ();
		}
        // With no Chartboost ad cached, this switches to AdMob and records rV as 1.
        if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
			rV = 1;
			showAdMobInterstitial ();
        }
        else
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	/// <summary>
	/// Uses the same slot rotation as showAdMobInterstitial but has no Chartboost fallback. It
	/// returns whether an ad was shown, and on false it starts loading the spare slot.
	/// </summary>
	public bool showAdMobInterstitialOnly() {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			loadAdMobInterstitial2 ();
			return true;
		} else if (interstitial2 != null && interstitial2.IsLoaded ()) {
			interstitial2.Show ();
			loadAdMobInterstitial ();
			return true;
		} else if (interstitial0 != null && interstitial0.IsLoaded ()) {
			interstitial0.Show ();
			loadAdMobInterstitial ();
			return true;
		}
		if (interstitial0 != null) interstitial0.Destroy ();
		interstitial0 = new GoogleMobileAds.Api.InterstitialAd (INTERSID);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ()
            .Build();
        interstitial0.LoadAd (request);
		return false;
	}

    /// <summary>
    /// Like showChartboost, but shows nothing when Chartboost has no ad cached.
    /// </summary>
    public void showChartboostOnly() {
		if (!CheckInterstitialLoaded ()) {
			loadAdMobInterstitial ();
		}
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	/// <summary>
	/// Showing and hiding the banner go through Adunion4Unity, not through the BannerView that
	/// showAdmob builds.
	/// </summary>
	public void displayAdmob() {
		Debug.Log ("+++showbanner");
        Adunion4Unity.Instance.ShowBanner("8");
	}

	public void hideAdmob() {
        Adunion4Unity.Instance.CloseBanner();
    }
}
