namespace GoogleMobileAds.Api
{
    // Specifies the native ad types.
    public enum NativeAdType
    {
        // A native ad that is rendered using a native ad template.
        CustomTemplate
    };
}
