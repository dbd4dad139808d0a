using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform access to a custom native template ad; keys passed to GetText, GetImageByteArray
    /// and PerformClick are asset names like those from GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns a string containing the ad's template ID.
        string GetTemplateId();

        // Returns the image asset associated with the passed in key.
        byte[] GetImageByteArray(string key);

        // Returns all the available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the text asset associated with the passed in key.
        string GetText(string key);

        // Calls the corresponding asset's click action.
        void PerformClick(string assetName);

        // Make call to record impression.
        void RecordImpression();
    }
}
