/*
 * Ad loader contract: LoadAd takes an AdRequest, and results arrive as custom-native-loaded or
 * failed-to-load events.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Ad loader events.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;


        void LoadAd(AdRequest request);
    }
}
