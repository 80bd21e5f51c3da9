// Stand-in for the Adunion4Unity, Unity Ads and Tapjoy bridges: plain stand-ins; no ad is shown and no rewarded video ever completes here, each call is logged.
using UnityEngine;

public class Adunion4Unity
{
    private static readonly Adunion4Unity instance = new Adunion4Unity();

    public static Adunion4Unity Instance
    {
        get { return instance; }
    }

    public void ShowMaskLogo() { Debug.Log("Adunion4Unity.ShowMaskLogo()"); }
    public void CloseMaskLogo() { Debug.Log("Adunion4Unity.CloseMaskLogo()"); }
    public void ShowBanner(string id) { Debug.Log("Adunion4Unity.ShowBanner(" + id + ")"); }
    public void CloseBanner() { Debug.Log("Adunion4Unity.CloseBanner()"); }
    public void ShowFullScreenAd(string id) { Debug.Log("Adunion4Unity.ShowFullScreenAd(" + id + ")"); }
    public void ShowVideoAd(string id) { Debug.Log("Adunion4Unity.ShowVideoAd(" + id + ")"); }
    public void MoreGame() { Debug.Log("Adunion4Unity.MoreGame()"); }
}

public class UnityAds
{
    public static readonly UnityAds unityads = new UnityAds();

    public void ShowRewordAds() { Debug.Log("UnityAds.ShowRewordAds()"); }
}

public class TapjoyAds
{
    public static readonly TapjoyAds tapJoyAds = new TapjoyAds();

    public void ShowOffer() { Debug.Log("TapjoyAds.ShowOffer()"); }
}

// Named by the game's ITapjoyEvent; nothing raises them here.
public class TapjoyEvent
{
}

public class TapjoyEventRequest
{
}
