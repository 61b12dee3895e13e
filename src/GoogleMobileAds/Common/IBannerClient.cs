using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Holds one banner view per client. Either CreateBannerView overload makes it, with a preset
    /// position or pixel coordinates. Show, Hide and Destroy then act on that view. Hide keeps it
    /// for a later Show; Destroy releases it.
    /// </summary>
    public interface IBannerClient
    {
        // Banner View Events
        event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Only the failure event carries details; the other events send plain EventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Create a standard banner view and loads it with an ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID for this ad.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="position">The banner position.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Create a standard banner view at a custom position and loads it with an
        /// ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID for this ad.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="x">The horizontal position in pixels.</param>
        /// <param name="y">The vertical position in pixels.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Loads the banner ad.
        /// </summary>
        /// <param name="request">The General Ad Request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner ad.
        /// </summary>
        void DestroyBannerView();
    }
}
