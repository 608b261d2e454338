// Stand-in for the ad service (XPBannerAds), not the service itself: it shows no ads and only logs
// what it was asked for.
using UnityEngine;

public class XPBannerAds
{
    public static XPBannerAds Instance { get; } = new XPBannerAds();

    public void RequestAdmobInter()
    {
        Debug.Log("XPBannerAds: interstitial requested, none loaded");
    }

    public void AdmobShowBannerAd(bool show)
    {
        Debug.Log("XPBannerAds: banner " + (show ? "shown" : "hidden") + ", none drawn");
    }

    public void RunInter(bool show)
    {
        Debug.Log("XPBannerAds: interstitial run, none shown");
    }
}
