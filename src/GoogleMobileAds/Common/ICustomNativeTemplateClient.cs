using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Wraps one loaded custom native ad. The names from GetAvailableAssetNames are the keys for
    /// GetText, GetImageByteArray and PerformClick.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID for this CustomNativeTemplateAd instance.
        string GetTemplateId();

        // Returns the image corresponding to a given key in the dictionary as a byte array.
        byte[] GetImageByteArray(string key);

        // Interface function that returns all available asset names from the GADCustomNativeAd dictionary.
        List<string> GetAvailableAssetNames();

        // Returns the corresponding string value to a given key in the the GADCustomNativeAd template dictionary.
        String GetText(String key);

        // Interface function to forward click from template to corresponding dictionary asset.
        void PerformClick(string assetName);

        // Interface function to record impression from template in GADCustomNativeAd.
        void RecordImpression();
    }
}
