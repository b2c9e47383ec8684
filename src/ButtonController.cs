/*
 * Handlers wired to UI buttons; most play the click sound and forward to MenuController windows,
 * SoundController toggles, the purchaser, sharing or a store page. It also owns the static events
 * that AdsController listens to. Rewarded-ad buttons either ask AppodealManager for a video tagged
 * with an AdType, or, for a free gift and for sharing, raise OnAdStarted then OnAdFinish
 * themselves. That order matters, because AdsController picks the reward panel from the type
 * stored by OnAdStarted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ButtonController : MonoBehaviour
{

    public MenuController menuController;
    public AdsController adsController;

    /// <summary>
    /// Static, so they can be raised without a reference. Invoke throws NullReferenceException when
    /// nothing has subscribed, so an enabled AdsController is required for the direct raises below.
    /// </summary>
    public static Action OnAdFinish;
    public static Action OnAdFinishFalse;
    public static Action<AdType> OnAdStarted;
    public SoundController soundController;
    public GeneralSharing gsharing;



    public void SoundSwitch()
    {
        soundController.SoundSwitch();
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void VibroSwitch()
    {
        soundController.VibroSwitch();
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void NoAdsPurchaise()
    {
       
        UnityServises.Purchaser.Instance.BuyProductID("noads");
    }

    public void AppInfo()
    {
        menuController.OnWindowAction(ActionType.OnInfoActive);
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void AppAds()
    {
        soundController.PlaySound(MainClipType.btnClick);
        Application.OpenURL("market://details?id=com.fenvito.pullthetail");
    }

    /// <summary>
    /// Normally this starts play. If play is blocked and the active skin is index 2, this press
    /// instead opens the Facebook page, unblocks that skin and saves skin state, so play begins on
    /// a later press.
    /// </summary>
    public void PlayBtn()
    {
        if (!menuController.gameController.CantPlay) {

            menuController.OnWindowAction(ActionType.OnPlay);
        }

        if (menuController.gameController.CantPlay && menuController.gameController.curentActiveid == 2)
        {
            print("!!!");
            FacebookBtn();
            menuController.gameController.CantPlay = false;
            menuController.gameController.playerSkins[2].IsBlock = false;
            menuController.gameController.SaveSkinItemState();
        }
    }

    public void RateBtn()
    {
        soundController.PlaySound(MainClipType.btnClick);
        Application.OpenURL("market://details?id=com.fenvito.turn");
    }

    public void SettingsBtn()
    {
        soundController.PlaySound(MainClipType.btnClick);
        menuController.OnWindowAction(ActionType.OnSettings);
    }

    public void SettingsBack()
    {
        soundController.PlaySound(MainClipType.btnClick);
        menuController.OnWindowAction(ActionType.OnSettingsBack);
    }

    public void RestartBtn()
    {
        soundController.PlaySound(MainClipType.btnClick);
        menuController.OnWindowAction(ActionType.OnRestart);
    }

    public void BackFromInfo()
    {
        soundController.PlaySound(MainClipType.btnClick);
        menuController.OnWindowAction(ActionType.OnBackFromInfo);
    }

    public void FacebookBtn()
    {
        Application.OpenURL("https://www.facebook.com/FENVITOAPPS/");
        soundController.PlaySound(MainClipType.btnClick);

    }

    public void TwitterBtn()
    {
        Application.OpenURL(string.Empty);
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void LeaderBoard()
    {
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void ShareBtn()
    {
        gsharing.OnShareTextWithImage();
        soundController.PlaySound(MainClipType.btnClick);
    }

    public void RestorePurchaise()
    {
        soundController.PlaySound(MainClipType.btnClick);
        UnityServises.Purchaser.Instance.RestorePurchases();
    }

    public void TutorialBtnPres()
    {
        menuController.gameController.isTutor = true;
        menuController.TutorialStart();
        soundController.PlaySound(MainClipType.btnClick);
    }


    // ADS CONTROL

    public void AdsShow()
    {
        soundController.PlaySound(MainClipType.btnClick);
       AppodealManager.Instance.ShowRewardedVideo(AdType.AD);
    }

    public void AdsGift()
    {
        soundController.PlaySound(MainClipType.btnClick);
        // A free gift skips the video and pays out straight away through the same events.
        if (adsController.adsGift.ifDreeGiftActive)
        {
            OnAdStarted.Invoke(AdType.Gist);
            OnAdFinish.Invoke();
        }
        else
        {
             AppodealManager.Instance.ShowRewardedVideo(AdType.Gist);
        }

        
    }

    public void AdsShare()
    {
        soundController.PlaySound(MainClipType.btnClick);
        gsharing.OnShareTextWithImage();
        // SharingOk follows in the same call, so the reward path starts right after the share
        // request.
        SharingOk();
    }

    public void SharingOk()
    {
        // With the Share type, AdsController calls Share.OpenShareWindow, which closes the share
        // window and starts the payout.
        OnAdStarted.Invoke(AdType.Share);
        OnAdFinish.Invoke();
    }

    public void AdsRuletka()
    {
        soundController.PlaySound(MainClipType.btnClick);
        AppodealManager.Instance.ShowRewardedVideo(AdType.Rulet);
    }

}
