// Stand-in for the ad services: the game's ad facade AdsController and AdsProvider (whose code is
// absent), UnityAdsHelper, and the GoogleMobileAds types the game's copy of that SDK names. No ad
// service is rebuilt: a video is ready and is reported watched; a test may make the next one
// unwatched.
using System;

public class AdsProvider
{
	public enum AdType { interstitial, video, unskipablevideo, banner, largeBanner }
}

public class AdsController
{
	static readonly AdsController instance = new AdsController();
	public static bool watchNext = true;
	public int shown, largeBanners;

	public static AdsController Instance() { return instance; }

	public bool IsAdReady(AdsProvider.AdType type) { return true; }

	public void ShowAd(AdsProvider.AdType type, Action<bool> onFinished)
	{
		shown++;
		bool watched = watchNext;
		watchNext = true;
		UnityEngine.Debug.Log("Ad shown: " + type + (watched ? ", watched" : ", skipped"));
		onFinished?.Invoke(watched);
	}

	public void TryToShowLargeBanner() { largeBanners++; }
}

public static class UnityAdsHelper
{
	public static bool initialized;

	public static void Initialize() { initialized = true; }
}

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest { }

	public class CustomNativeTemplateAd { }
}
