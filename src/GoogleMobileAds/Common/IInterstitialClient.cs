using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Holds one interstitial per client. Create it with an ad unit ID and load it with LoadAd.
    /// Show it only after IsLoaded returns true, then destroy it when it is done.
    /// </summary>
    public interface IInterstitialClient
    {
        // Interstitial View Events
        event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Only the failure event carries details; the others send plain EventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit id for this ad.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads a new interstitial ad.
        /// </summary>
        /// <param name="request">The General Ad Request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns true if the interstitial ad has been loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays the loaded interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
