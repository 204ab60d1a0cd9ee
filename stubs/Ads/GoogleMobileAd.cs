// Stand-in for the GoogleMobileAd ads plugin facade: a plain stand-in; videos are always ready and pay next frame.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    public static bool IsRewardedVideoReady
    {
        get { return true; }
    }

    public static void ShowRewardedVideo(Action onRewarded)
    {
        Debug.Log("GoogleMobileAd: rewarded video shown");
        PlayerLoop.NextFrame(onRewarded);
    }

    public static void ShowInterstitialAd()
    {
        Debug.Log("GoogleMobileAd: interstitial shown and closed");
    }
}
