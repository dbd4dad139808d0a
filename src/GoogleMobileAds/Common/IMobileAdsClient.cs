namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform hook for starting the Mobile Ads SDK with an app ID.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the Mobile Ads SDK.
        void Initialize(string appId);
    }
}
