using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform native express ad view. The two Create overloads differ only in placement: a preset
    /// AdPosition or explicit x and y coordinates.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // Raised when an ad is successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad was clicked and the user will be taken out app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Calls the native express ad client to create a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Calls the native express ad client to create a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Calls the native express ad client's load ad method.
        void LoadAd(AdRequest request);

        // Calls the native express ad client to show the native express ad view.
        void ShowNativeExpressAdView();

        // Calls the native express ad client to hide the native express ad view.
        void HideNativeExpressAdView();

        // Calls the native express ad client to destroy the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
