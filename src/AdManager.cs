/*
 * Drives AdMob banner and interstitial ads, plus optional MoreGamers banners. Start shows the
 * banner and requests the first interstitial. Other code sets the static showInterstitial flag,
 * and LateUpdate turns it into one display coroutine. The requesting flag is set when a request
 * goes out and cleared after a display or a failed load, so request() sends nothing while one is
 * pending. Event handlers are attached only for ad types enabled when the component is enabled.
 */
using System.Collections;
using UnityEngine;
using MG.Utils;
using MG.Enums;

public class AdManager : MonoBehaviour {
    public bool bannerEnabled;

    public string androidBannerUnitId;

    public string iosBannerUnitId;

    public AdMobBanner bannerType;

    public AdMobLocation bannerLocation = AdMobLocation.bottom;

    public bool interstitialEnabled = true;

    public bool interstitialShowOnStart;

    public string androidInterstitialUnitId;

    public string iosInterstitialUnitId;

    private bool requesting;

    private bool bannerShown;

    public static bool showInterstitial;

    [Header("More Gamers banners")]
    public bool MoreGamersBanners = true;

    public bool MoreGamersSquare = true;

    /// <summary>
    /// Set in Awake, so the last AdManager to wake is the one reached through Instance.
    /// </summary>
    public static AdManager Instance = null;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ShowBanner();
        request();
        // The first LateUpdate shows an interstitial when interstitialShowOnStart is set.
        showInterstitial = interstitialShowOnStart;
    }

    public void ShowBanner()
    {
        // If the banner is disabled or already shown, the else branch calls destroyBanner and
        // leaves bannerShown unchanged.
        if (bannerEnabled && !bannerShown)
        {
            bannerShown = true;
            AdMob.createBanner(iosBannerUnitId, androidBannerUnitId, bannerType, bannerLocation);
            if (MoreGamersBanners)
            {
                if (MoreGamersSquare)
                {
                    Singleton<MoreGamers>.Instance.banner(BannerSize.Square);
                }
                else
                {
                    Singleton<MoreGamers>.Instance.banner(BannerSize.Wide);
                }
            }
        }
        else
        {
            AdMob.destroyBanner();
        }
    }

    public void HideBanner()
    {
        if (bannerEnabled && bannerShown)
        {
            bannerShown = false;
            AdMob.destroyBanner();
        }
    }

    public void DisplayInterstitial()
    {
        if (interstitialEnabled)
        {
            StartCoroutine(ShowInterstitial());
        }
    }

    private void LateUpdate()
    {
        if (showInterstitial)
        {
            Instance.DisplayInterstitial();
            // Cleared after the call, so setting the flag once gives one display.
            showInterstitial = false;
        }
    }

    private void request()
    {
        if (!requesting && interstitialEnabled)
        {
            requesting = true;
            AdMob.requestInterstital(androidInterstitialUnitId, iosInterstitialUnitId);
        }
    }

    private IEnumerator ShowInterstitial()
    {
        // Waits 1 s, plus 3 s more if not ready, so the ad shows 1 to 4 s after the call or not at
        // all. The later request() does nothing if no ad was shown, because requesting is still
        // set.
        yield return new WaitForSeconds(1f);
        if (!AdMob.isInterstitalReady())
        {
            yield return new WaitForSeconds(3f);
        }
        if (AdMob.isInterstitalReady())
        {
            AdMob.displayInterstital();
            requesting = false;
        }
        yield return new WaitForSeconds(2f);
        request();
    }

    private void OnEnable()
    {
        if (bannerEnabled)
        {
            AdMob.receivedAdEvent += receivedAdEvent;
            AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;
        }
        if (interstitialEnabled)
        {
            AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
            AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
        }
    }

    private void OnDisable()
    {
        if (bannerEnabled)
        {
            AdMob.receivedAdEvent -= receivedAdEvent;
            AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        }
        if (interstitialEnabled)
        {
            AdMob.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
            AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        }
    }

    private void receivedAdEvent()
    {
    }

    private void failedToReceiveAdEvent(string error)
    {
    }

    private void interstitialReceivedAdEvent()
    {
    }

    private void interstitialFailedToReceiveAdEvent(string error)
    {
        // Clearing requesting first lets request() send a new request right after a failed load.
        requesting = false;
        request();
    }
}
