using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform interstitial ad. The load outcome is reported through OnAdLoaded or
    /// OnAdFailedToLoad, and IsLoaded lets callers check before ShowInterstitial.
    /// </summary>
    public interface IInterstitialClient
    {
        // Raised when an ad is successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad begins to display.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad was clicked and the user will be taken out app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Calls the interstitial client to create an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Calls the interstitial client's load ad method.
        void LoadAd(AdRequest request);

        // Returns a boolean value to indicate whether the ad is loaded.
        bool IsLoaded();

        // Calls the interstitial client to show the ad.
        void ShowInterstitial();

        // Calls the interstitial client to destroy the ad.
        void DestroyInterstitial();
    }
}
