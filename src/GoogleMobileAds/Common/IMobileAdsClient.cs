/*
 * Contract whose single method, Initialize, takes an application ID string.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
