using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Holds one native express ad view per client. Either CreateNativeExpressAdView overload makes
    /// it, with a preset position or pixel coordinates. Show, Hide and Destroy act on that view;
    /// Hide keeps it for a later Show.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // Native Express ad view events
        event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Only the failure event carries details; the others send plain EventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an ad view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID for this ad.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="position">The ad position.</param>
        void CreateNativeExpressAdView(string adUnitId,
            AdSize adSize,
            AdPosition position);

        /// <summary>
        /// Creates an ad view at a custom position.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID for this ad.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="x">The horizontal position in pixels.</param>
        /// <param name="y">The vertical position in pixels.</param>
        void CreateNativeExpressAdView(string adUnitId,
            AdSize adSize,
            int x,
            int y);

        /// <summary>
        /// Loads the native express ad.
        /// </summary>
        /// <param name="request">The General Ad Request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the native express ad.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the native express ad.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the native express ad.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
