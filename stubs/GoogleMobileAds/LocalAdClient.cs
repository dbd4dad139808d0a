// Stand-in for the Google Mobile Ads service: logs each call, loads at once, shows nothing.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds
{
    public class LocalAdClient : IMobileAdsClient, INativeExpressAdClient, IInterstitialClient
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        string mAdUnitId;
        bool mIsLoaded;

        public void Initialize(string appId)
        {
            Debug.Log("Ads: initialize " + appId);
        }

        public void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mAdUnitId = adUnitId;
            Debug.Log("Ads: create banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " " + position);
        }

        public void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y)
        {
            mAdUnitId = adUnitId;
            Debug.Log("Ads: create banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " at " + x + "," + y);
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
            Debug.Log("Ads: create interstitial " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("Ads: load ad " + mAdUnitId);
            // Marks the ad loaded and raises OnAdLoaded at once inside this call, whereas the real
            // SDK fetches an ad over the network and reports success, or OnAdFailedToLoad, later.
            mIsLoaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return mIsLoaded;
        }

        public void ShowNativeExpressAdView()
        {
            Debug.Log("Ads: show banner");
        }

        public void HideNativeExpressAdView()
        {
            Debug.Log("Ads: hide banner");
        }

        public void DestroyNativeExpressAdView()
        {
            Debug.Log("Ads: destroy banner");
        }

        public void ShowInterstitial()
        {
            Debug.Log("Ads: show interstitial");
        }

        public void DestroyInterstitial()
        {
            Debug.Log("Ads: destroy interstitial");
        }
    }
}
