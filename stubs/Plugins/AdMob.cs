// Plain stand-in for the AdMob plugin: banners and interstitials are printed; a requested
// interstitial is ready a frame later.
using System;
using UnityEngine;

public enum AdMobBanner { SmartBanner }

public enum AdMobLocation { bottom }

public static class AdMob
{
    private static bool interstitialReady;

    // The failure events are never raised: the stand-in always delivers.
#pragma warning disable CS0067
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;
#pragma warning restore CS0067

    public static void createBanner(string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation location)
    {
        Debug.Log("AdMob: banner " + androidAdUnitId + " at the " + location);
        Later.Run(() => receivedAdEvent?.Invoke());
    }

    public static void destroyBanner() { Debug.Log("AdMob: banner removed"); }

    public static void requestInterstital(string androidAdUnitId, string iosAdUnitId)
    {
        Later.Run(() =>
        {
            interstitialReady = true;
            interstitialReceivedAdEvent?.Invoke();
        });
    }

    public static bool isInterstitalReady() { return interstitialReady; }

    public static void displayInterstital()
    {
        Debug.Log("AdMob: interstitial shown");
        interstitialReady = false;
    }
}
