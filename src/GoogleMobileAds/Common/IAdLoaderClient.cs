using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform ad loader; LoadAd returns void, so its outcome is observed through these events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Raised when an ad is successfully loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Raised when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Calls the ad loader client's load ad method.
        void LoadAd(AdRequest request);
    }
}
