// Stand-in for the ad network, which is not rebuilt: a video shown before initialize fails to
// load; after it, a shown video plays at once to the end through the registered listener. Banner
// show and hide print what they do.
using AppodealAds.Unity.Api;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public class MockAppodealAdsClient : IAppodealAdsClient
    {
        private bool initialized;
        private INonSkippableVideoAdListener videoListener;
        private IBannerAdListener bannerListener;

        public void initialize(string appKey, int adTypes)
        {
            initialized = true;
        }

        public bool show(int adTypes)
        {
            if ((adTypes & Appodeal.NON_SKIPPABLE_VIDEO) != 0)
            {
                if (!initialized)
                {
                    Debug.Log("Ad stand-in: rewarded video failed to load");
                    videoListener.onNonSkippableVideoFailedToLoad();
                    return false;
                }
                Debug.Log("Ad stand-in: rewarded video played to the end");
                videoListener.onNonSkippableVideoShown();
                videoListener.onNonSkippableVideoFinished();
                videoListener.onNonSkippableVideoClosed(true);
                return true;
            }
            Debug.Log("Ad stand-in: banner shown");
            bannerListener.onBannerShown();
            return true;
        }

        public void hide(int adTypes)
        {
            Debug.Log("Ad stand-in: banner hidden");
        }

        public void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener)
        {
            videoListener = listener;
        }

        public void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
        }
    }
}
