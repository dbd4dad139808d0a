using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// AdMob banner and interstitial; the interstitial is loaded beforehand and shown after a delay.
/// </summary>
public class GoogleAdmob : MonoBehaviour
{
    public const string app_id = "YOUR_ADMOB_APP_ID";
    public const string banner_ad_unit_id = "YOUR_BANNER_AD_UNIT_ID";
    public const string interstitial_ad_unit_id = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    protected static GoogleAdmob instance;

    private INativeExpressAdClient mBanner;
    private IInterstitialClient mInterstitial;

    public static GoogleAdmob Get { get { return instance; } }

    void Awake()
    {
        instance = this;

        IMobileAdsClient _mobileAds = new LocalAdClient();
        _mobileAds.Initialize(app_id);

        mInterstitial = new LocalAdClient();
        mInterstitial.CreateInterstitialAd(interstitial_ad_unit_id);
        mInterstitial.LoadAd(new AdRequest());
    }

    public void ShowBannerAd()
    {
        if (mBanner == null)
        {
            mBanner = new LocalAdClient();
            mBanner.CreateNativeExpressAdView(banner_ad_unit_id, new AdSize(320, 80), AdPosition.Bottom);
            mBanner.LoadAd(new AdRequest());
        }

        mBanner.ShowNativeExpressAdView();
    }

    public void ShowInterstitialAd(float _delay)
    {
        StartCoroutine(ShowInterstitialAdCo(_delay));
    }

    /// <summary>
    /// WaitForSeconds, since the game's time is stopped on the result screen. The next one is
    /// loaded right after.
    /// </summary>
    IEnumerator ShowInterstitialAdCo(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        if (mInterstitial.IsLoaded())
        {
            mInterstitial.ShowInterstitial();
            mInterstitial.LoadAd(new AdRequest());
        }
    }
}
