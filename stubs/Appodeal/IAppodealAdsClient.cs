// Stand-in for the ad network's Unity plug-in: the client interface, with only the members that
// AppodealManager calls, and the ad type flags it passes.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        bool show(int adTypes);
        void hide(int adTypes);
        void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener);
        void setBannerCallbacks(IBannerAdListener listener);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int NON_SKIPPABLE_VIDEO = 256;
    }
}
