/*
 * Lists native ad kinds; CustomTemplate is its single member, numbered 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
