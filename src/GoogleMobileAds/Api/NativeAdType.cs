using GoogleMobileAds.Common;

#if UNITY_IOS
using AOT;
#endif

namespace GoogleMobileAds.Api
{
    // These are special types of ads which are built by the app to fit seamlessly
    // with their layout. These types of ads are only supported for native express,
    // and custom native ads.
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
