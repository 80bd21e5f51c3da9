// Stand-in for Google Mobile Ads (AdMob) for Unity: a plain stand-in; no ad is ever loaded here, each call is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("AdMob.BannerView(" + adUnitId + ", " + size + ", " + position + ")");
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob.BannerView.LoadAd(" + adUnitId + ")");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;

#pragma warning disable CS0067 // never raised: no ad loads here
        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            Debug.Log("AdMob.InterstitialAd(" + adUnitId + ")");
        }

        /// <summary>
        /// Only logs in this stub, whereas the Google Mobile Ads plugin requests an ad and raises
        /// OnAdLoaded once one arrives.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob.InterstitialAd.LoadAd(" + adUnitId + ")");
        }

        /// <summary>
        /// Always false in this stub, whereas the plugin answers true once an ad has loaded.
        /// </summary>
        public bool IsLoaded()
        {
            Debug.Log("AdMob.InterstitialAd.IsLoaded(" + adUnitId + ") -> False");
            return false;
        }

        public void Show()
        {
            Debug.Log("AdMob.InterstitialAd.Show(" + adUnitId + ")");
        }

        public void Destroy()
        {
            Debug.Log("AdMob.InterstitialAd.Destroy(" + adUnitId + ")");
        }
    }
}
