using AppodealAds.Unity.Common;

namespace AppodealAds.Unity
{
    internal class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
#if UNITY_EDITOR
            return new MockAppodealAdsClient();
#elif UNITY_ANDROID
            return new Android.AndroidAppodealClient();
#else
		    return new MockAppodealAdsClient();
#endif
        }
    }
}
