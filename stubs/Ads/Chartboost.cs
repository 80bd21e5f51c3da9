// Stand-in for the Chartboost SDK for Unity: a plain stand-in; nothing is ever cached or shown here, each call is logged.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        /// <summary>
        /// Every has-query answers false here, whereas the Chartboost SDK reports whether content
        /// is cached for that location; show calls only log.
        /// </summary>
        private static bool Has(string what, CBLocation location)
        {
            Debug.Log("Chartboost." + what + "(" + location + ") -> False");
            return false;
        }

        private static void Log(string what, CBLocation location)
        {
            Debug.Log("Chartboost." + what + "(" + location + ")");
        }

        public static bool hasInterstitial(CBLocation location) { return Has("hasInterstitial", location); }
        public static bool hasRewardedVideo(CBLocation location) { return Has("hasRewardedVideo", location); }
        public static bool hasMoreApps(CBLocation location) { return Has("hasMoreApps", location); }

        public static void showInterstitial(CBLocation location) { Log("showInterstitial", location); }
        public static void cacheInterstitial(CBLocation location) { Log("cacheInterstitial", location); }
        public static void showRewardedVideo(CBLocation location) { Log("showRewardedVideo", location); }
        public static void showMoreApps(CBLocation location) { Log("showMoreApps", location); }
    }
}
