// Stand-in for the ad networks and the share sheet behind AdsManagerNew: it shows no ad. It logs each
// request and keeps what is showing, for the host and the tests to read.
using System.Collections.Generic;
using UnityEngine;

public class AdsManagerNew
{
    public static readonly AdsManagerNew Instance = new AdsManagerNew();
    public readonly HashSet<string> Showing = new HashSet<string>();

    public void showBanner() => Show("banner");
    public void hideBanner() => Hide("banner");
    public void showBanner_Medium() => Show("medium banner");
    public void hideBanner_Medium() => Hide("medium banner");
    public void ShowInterstitial() => Show("interstitial");
    public void HideAdmobInterstitial() => Hide("interstitial");
    public void ShowUnityAd() => Show("video");

    // The user asks for a rewarded video, so it plays even when ads are removed; here it is always watched to the end.
    public bool ShowUnityAd_Rewarded()
    {
        Debug.Log("Ads: rewarded video watched");
        return true;
    }

    public void ShareURL()
    {
        Debug.Log("Ads: share sheet opened");
        Showing.Add("share sheet");
    }

    void Show(string ad)
    {
        // IAPManager saves Removeads=1 once the remove-ads purchase is processed.
        if (PlayerPrefs.GetInt("Removeads") == 1)
        {
            Debug.Log("Ads: removed, no " + ad);
            return;
        }
        Debug.Log("Ads: " + ad + " shown");
        Showing.Add(ad);
    }

    void Hide(string ad)
    {
        Debug.Log("Ads: " + ad + " hidden");
        Showing.Remove(ad);
    }
}
