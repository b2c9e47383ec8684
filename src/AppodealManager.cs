using AppodealAds.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

/// <summary>
/// Shows the rewarded videos and the banner through the ad client, and turns the video's end
/// into ButtonController's ad events: OnAdFinish when watched to the end, else OnAdFinishFalse.
/// </summary>
public class AppodealManager : MonoBehaviour, INonSkippableVideoAdListener, IBannerAdListener
{
    public static AppodealManager Instance;
    public string appKey;
    private IAppodealAdsClient client;

    void Awake()
    {
        Instance = this;
        client = AppodealAdsClientFactory.GetAppodealAdsClient();
        client.setNonSkippableVideoCallbacks(this);
        client.setBannerCallbacks(this);
    }

    /// <summary>
    /// The banner is shown unless the no-ads purchase has been made.
    /// </summary>
    void Start()
    {
        client.initialize(appKey, Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.BANNER);
        if (PlayerPrefs.GetInt("noads") == 0)
        {
            client.show(Appodeal.BANNER_BOTTOM);
        }
    }

    /// <summary>
    /// OnAdStarted comes first, since AdsController pays on that type.
    /// </summary>
    public void ShowRewardedVideo(AdType type)
    {
        ButtonController.OnAdStarted(type);
        client.show(Appodeal.NON_SKIPPABLE_VIDEO);
    }

    public void HideBanner()
    {
        client.hide(Appodeal.BANNER);
    }

    public void onNonSkippableVideoLoaded()
    {
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        ButtonController.OnAdFinishFalse();
    }

    public void onNonSkippableVideoShown()
    {
    }

    public void onNonSkippableVideoFinished()
    {
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        if (finished)
        {
            ButtonController.OnAdFinish();
        }
        else
        {
            ButtonController.OnAdFinishFalse();
        }
    }

    public void onBannerLoaded(bool isPrecache)
    {
    }

    public void onBannerFailedToLoad()
    {
    }

    public void onBannerShown()
    {
    }

    public void onBannerClicked()
    {
    }
}
