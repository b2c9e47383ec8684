/*
 * Drives the game's scene through the stub engine and checks each job from the player's side. Each
 * test loads the scene from saved preferences, presses named buttons through Scene.Click, advances
 * simulated time with EngineHost.Frame and Run, and reads labels, window states, PlayerPrefs
 * values and the console text captured in a StringWriter. The constructor sets the data path and
 * an English LANG, clears PlayerPrefs and then loads, so each test starts with no saved values.
 * Parallel runs are turned off for the assembly because the engine host, PlayerPrefs, environment
 * variables and Console output are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of JOBS.md, run on the example's scene, then the rules they rest on.
/// </summary>
public class JobTests
{
    private Scene scene;
    /// <summary>
    /// Replaced on every Load, so assertions on it see only the text written since the last scene
    /// load.
    /// </summary>
    private StringWriter output;

    public JobTests()
    {
        // Both variables are set before PlayerPrefs is cleared and the scene is loaded, and LANG
        // chooses the label language, as the launch theory shows by changing it.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "path-runner-tests"));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        PlayerPrefs.DeleteAll();
        Load(true);
    }

    /// <summary>
    /// Clears every engine object, sends Console to a fresh writer and rebuilds the scene. With
    /// firstFrame set, one frame runs before any assertion, and AdNotWatched passes false so it can
    /// press a button before that frame.
    /// </summary>
    private void Load(bool firstFrame)
    {
        EngineHost.Clear();
        output = new StringWriter();
        Console.SetOut(output);
        scene = Scene.Load();
        if (firstFrame)
        {
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// Fails with the button's name when Scene.Click returns false, then runs one frame so the
    /// click's effects take hold.
    /// </summary>
    private void Click(string name)
    {
        Assert.True(scene.Click(name), name);
        EngineHost.Frame();
    }

    /// <summary>
    /// Saving skin2 as 0 skips the Facebook step. FacebookUnlock shows that with skin2 unset, the
    /// first Play opens a page and saves 0 instead of starting a run.
    /// </summary>
    private void PlayUnlocked()
    {
        PlayerPrefs.SetInt("skin2", 0);
        Load(true);
        Click("Play");
    }

    /// <summary>
    /// Reads the path's private parts list by reflection, so a renamed field or a changed type
    /// makes this throw.
    /// </summary>
    private List<WayPart> Parts()
    {
        return (List<WayPart>)typeof(PathGanarator).GetField("parts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene.path);
    }

    private int Coins
    {
        get { return scene.gameController.CoinCount; }
    }

    /// <summary>
    /// The "C" locale names no language and expects the English title and logo.
    /// </summary>
    [Theory]
    [InlineData("ru_RU.UTF-8", "Нажми, чтобы повернуть", "logo_ru")]
    [InlineData("C", "Tap to turn", "logo_en")]
    public void Launch_ShowsLabelsInDeviceLanguage_SavedCoins_AndBanner(string lang, string title, string logo)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        PlayerPrefs.SetInt("coins", 30);
        Load(true);
        Assert.Equal(title, scene.title.text);
        Assert.Equal(logo, scene.logo.sprite.name);
        // The saved coin count is shown out of 200.
        Assert.Equal("30/200", scene.coinPanel.coinText.text);
        Assert.Contains("banner shown", output.ToString());
    }

    [Fact]
    public void PlayRun_HidesMenu_GrowsSegmentsAndMovesPlayer()
    {
        PlayUnlocked();
        Assert.False(scene.menuController.menuWindow.activeSelf);
        List<WayPart> parts = Parts();
        Assert.Equal(4, parts.Count);
        EngineHost.Run(1);
        // The player starts at y 2, which the restart test checks. At 5 units a second, the speed
        // the corner timings imply, one second takes it to about y 7.
        Assert.InRange(scene.player.transform.position.y, 6.9f, 7.2f);
        Assert.Equal(24, Math.Abs(parts[1].part.localScale.x));
    }

    [Fact]
    public void Turn_AtEachCorner_FollowsThePath_AndBuildsOneSegmentAhead()
    {
        PlayUnlocked();
        // The first corner is 11.25 units away, so at 5 units a second the player reaches it after
        // 2.25 seconds.
        EngineHost.Run(11.25f / 5);
        for (int corner = 0; corner < 5; corner++)
        {
            Vector2 last = scene.path.wayItemPos;
            MoveDirectionType before = scene.player.moveDirection;
            Click("Tap");
            Assert.NotEqual(before, scene.player.moveDirection);
            // Each tap builds the next segment end 12 units from the last, checked to 3 decimal
            // places.
            Assert.Equal(12, Vector2.Distance(last, scene.path.wayItemPos), 3);
            // Click has already run one frame, so subtracting FrameTime makes each loop last
            // exactly 12/5 = 2.4 seconds and reach the next corner.
            EngineHost.Run(12f / 5 - EngineHost.FrameTime);
            Assert.True(scene.player.isMove, "ran into a wall after corner " + corner);
        }
    }

    [Theory]
    [InlineData(1f)]
    [InlineData(-1f)]
    public void Turn_OutsideACornerOrNone_EndsAtAWall(float tapAt)
    {
        // A tap at 1 second comes before the first corner at 2.25 seconds, and -1 means no tap at
        // all. Either way, 3 seconds is enough to reach a wall.
        PlayUnlocked();
        if (tapAt > 0)
        {
            EngineHost.Run(tapAt);
            Click("Tap");
        }
        EngineHost.Run(3);
        Assert.False(scene.player.isMove);
        Assert.True(scene.menuController.gameOverWindow.activeSelf);
    }

    [Fact]
    public void CoinOnTheRoad_IsCountedOnce_WithSound()
    {
        PlayUnlocked();
        GameObject prefab = scene.path.wayPartPrefab.GetComponent<WayPart>().coinPrefab;
        // The coin is handed the game controller directly and placed at y 6, on the stretch the
        // player covers in its first two seconds.
        UnityEngine.Object.Instantiate(prefab, new Vector3(0, 6, 0), Quaternion.identity).GetComponent<CoinRoad>().gameController = scene.gameController;
        EngineHost.Run(2);
        Assert.Equal(1, Coins);
        Assert.Equal("1/200", scene.coinPanel.coinText.text);
        // Two parts after the split mean the sound text was written exactly once.
        Assert.Equal(2, output.ToString().Split("PlayOneShot: getCoin").Length);
    }

    [Fact]
    public void LoseAndRestart_ShowsGameOver_ThenNewPathAndMenu()
    {
        PlayUnlocked();
        EngineHost.Run(3);
        WayPart first = Parts()[0];
        Assert.True(scene.menuController.gameOverWindow.activeSelf);
        Assert.Contains("PlayOneShot: playerLose", output.ToString());
        Assert.Contains("Handheld.Vibrate", output.ToString());
        Click("Restart");
        Assert.False(scene.menuController.gameOverWindow.activeSelf);
        Assert.True(scene.menuController.menuWindow.activeSelf);
        Assert.Equal(2f, scene.player.transform.position.y, 3);
        Assert.True(first == null);
        Assert.Equal(4, Parts().Count);
        Click("Play");
        EngineHost.Run(1);
        Assert.True(scene.player.isMove);
    }

    [Fact]
    public void FacebookUnlock_OpensPage_SavesSkin_ThenPlays()
    {
        Click("Play");
        // With skin2 unset, the first Play opens the page, keeps the menu and saves skin2 as 0.
        // The second Play starts the run.
        Assert.Contains("OpenURL: https://www.facebook.com/", output.ToString());
        Assert.True(scene.menuController.menuWindow.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("skin2", 1));
        Click("Play");
        Assert.True(scene.player.isMove);
    }

    [Fact]
    public void Tutorial_ShowsWindowForOneRun()
    {
        Click("Tutorial");
        Assert.True(scene.menuController.tutorialWindow.activeSelf);
        Assert.True(scene.player.isMove);
        // Three seconds without a turn end the run, as the wall tests show, and that closes the
        // tutorial window and clears isTutor.
        EngineHost.Run(3);
        Assert.False(scene.menuController.tutorialWindow.activeSelf);
        Assert.False(scene.gameController.isTutor);
    }

    [Theory]
    [InlineData("Settings", "SettingsBack")]
    [InlineData("Info", "InfoBack")]
    public void Windows_OpenAndClose(string open, string back)
    {
        GameObject window = open == "Info" ? scene.menuController.infoWindow : scene.menuController.settingsWindow;
        Click(open);
        Assert.True(window.activeSelf);
        Click(back);
        Assert.False(window.activeSelf);
    }

    [Fact]
    public void SoundAndVibration_Toggle_AreSaved_AndSilence()
    {
        Click("Settings");
        Click("Sound");
        Click("Vibro");
        // Reloading shows that both switches were saved. GameOver is then called directly, and it
        // writes neither the sound text nor the vibration text.
        Load(true);
        Assert.False(scene.soundController.isSound);
        Assert.False(scene.soundController.isVibro);
        scene.gameController.GameOver();
        Assert.DoesNotContain("PlayOneShot", output.ToString());
        Assert.DoesNotContain("Vibrate", output.ToString());
    }

    [Fact]
    public void Links_OpenTheirAddresses()
    {
        foreach (string b in new[] { "Rate", "MoreGames", "Facebook", "Twitter", "Leaderboard" })
        {
            Click(b);
        }
        // Five buttons are expected to give four OpenURL lines, the last with an empty address.
        string[] opened = Array.FindAll(output.ToString().Split('\n'), l => l.StartsWith("Application.OpenURL"));
        Assert.Equal(new[] { "market://details?id=com.fenvito.turn", "market://details?id=com.fenvito.pullthetail", "https://www.facebook.com/FENVITOAPPS/", "" },
            Array.ConvertAll(opened, l => l.Substring("Application.OpenURL: ".Length)));
    }

    [Fact]
    public void Share_TakesScreenshot_AndSendsIntentWithTextAndImage()
    {
        string shot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        // Deleting first means the file's existence proves this click wrote it. File.Delete does
        // not throw when the file is missing.
        File.Delete(shot);
        Click("Share");
        Assert.True(File.Exists(shot));
        Assert.Contains("EXTRA_TEXT, Turn in time and collect the coins!)", output.ToString());
        Assert.Contains("EXTRA_STREAM, android.net.Uri.parse(file://" + shot + "))", output.ToString());
        Assert.Contains("startActivity(android.content.Intent.createChooser", output.ToString());
    }

    [Fact]
    public void AdCoinOffer_PaysDecreasingSteps_AndSavesTheStep()
    {
        // The payout steps shrink to 5 and stay there, and after seven presses the saved coinStep
        // is 7.
        int[] steps = { 50, 40, 30, 20, 10, 5, 5 };
        int total = 0;
        scene.ads.gameObject.SetActive(false);
        scene.ads.gameObject.SetActive(true);
        Load(true);
        foreach (int step in steps)
        {
            Assert.Equal("+" + step, scene.ads.coinText.text);
            Click("AdsButton");
            // A second press right after the first is refused while the ad's 6-second payout is
            // pending.
            Assert.False(scene.Click("AdsButton"));
            EngineHost.Run(6.1f);
            total += step;
            Assert.Equal(total, Coins);
        }
        Assert.Equal(7, PlayerPrefs.GetInt("coinStep"));
    }

    [Fact]
    public void DailyReset_StartsANewRestPeriod()
    {
        Click("AdsButton");
        EngineHost.Run(6.1f);
        // Setting the last time 24 hours back makes the reload start a new period. The offer
        // returns to +50, and lasttime is rewritten to within a minute of now.
        PlayerPrefs.SetString("lasttime", DateTime.Now.AddHours(-24).ToString("G"));
        Load(true);
        Assert.Equal("+50", scene.ads.coinText.text);
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("lasttime"))).TotalMinutes < 1);
        Click("AdsButton");
        EngineHost.Run(6.1f);
        // After one press in the new period, the reloaded offer has moved on to +40.
        Load(true);
        Assert.Equal("+40", scene.ads.coinText.text);
    }

    [Fact]
    public void Gift_FirstFree_ThenThroughVideo_SwitchesSprite()
    {
        // The prize is read from the label before pressing. The first gift pays without a video,
        // and later ones play one.
        int prize = int.Parse(scene.gift.getCoinText.text);
        Click("GiftButton");
        Assert.DoesNotContain("rewarded video", output.ToString());
        EngineHost.Run(4.1f);
        Assert.Equal(prize, Coins);
        Assert.InRange(prize, 5, 50);
        // After the free gift, the button's sprite changes to the video version.
        Assert.Equal("adsgift", scene.gift.AdsImage.sprite.name);
        int before = Coins;
        prize = int.Parse(scene.gift.getCoinText.text);
        Click("GiftButton");
        Assert.Contains("rewarded video played", output.ToString());
        EngineHost.Run(4.1f);
        Assert.Equal(before + prize, Coins);
    }

    [Fact]
    public void ShareBonus_SharesThenPays15()
    {
        Click("ShareBonus");
        Assert.Contains("EXTRA_TEXT", output.ToString());
        // The bottom panel stays hidden while the share bonus is pending and comes back once the
        // 15 coins are paid.
        Assert.False(scene.menuController.botPanel.activeSelf);
        EngineHost.Run(4.1f);
        Assert.Equal(15, Coins);
        Assert.True(scene.menuController.botPanel.activeSelf);
        EngineHost.Run(2);
        scene.share.gameObject.SetActive(false);
        scene.share.gameObject.SetActive(true);
        Click("ShareBonus");
        // The window is deactivated during the second wait, and the payout still arrives: 30 coins
        // in total, with the button pressable again.
        scene.share.gameObject.SetActive(false);
        EngineHost.Run(6.1f);
        scene.share.gameObject.SetActive(true);
        Assert.Equal(30, Coins);
        Assert.True(scene.Click("ShareBonus"));
    }

    [Fact]
    public void PrizeWheel_PaysTheSectorTheArrowStoppedOn()
    {
        scene.ruletka.gameObject.SetActive(false);
        scene.ruletka.gameObject.SetActive(true);
        Click("RuletkaButton");
        Assert.Contains("rewarded video played", output.ToString());
        // Frames run one by one, up to 23 * 60 of them, and stop as soon as the wheel's coins
        // arrive.
        for (int frame = 0; Coins == 0 && frame < 23 * 60; frame++)
        {
            EngineHost.Frame();
        }
        GameObject stopped = scene.ruletkaArrow.curent;
        // The coins paid equal the value of the sector the arrow stopped on, and that sector's
        // image is enabled.
        Assert.Equal(stopped.GetComponent<RuletkaSector>().coin, Coins);
        Assert.True(stopped.GetComponent<UnityEngine.UI.Image>().enabled);
        // The spin turns the arrow through at least 750 degrees; an idle spin left running from
        // the first showing would hold it within one turn.
        EngineHost.Run(1);
        Assert.True(scene.ruletka.arrow.transform.localEulerAngles.z > 720);
    }

    [Fact]
    public void AdNotWatched_PaysNothing_AndBringsTheBottomPanelBack()
    {
        // No first frame has run, so the ad has not loaded and the press reports a failure, with
        // the bottom panel kept visible.
        Load(false);
        Click("AdsButton");
        Assert.Contains("failed to load", output.ToString());
        Assert.True(scene.menuController.botPanel.activeSelf);
        // Simulates a wheel ad that closes unfinished. After 25 seconds, nothing has been paid and
        // the panel is back.
        ButtonController.OnAdStarted(AdType.Rulet);
        AppodealManager.Instance.onNonSkippableVideoClosed(false);
        EngineHost.Run(25);
        Assert.True(scene.menuController.botPanel.activeSelf);
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void NoAds_StoreAnswersUnpaid_PaidOnlyInATest()
    {
        // The stub store answers unpaid: the failure is logged and noads stays 0. After
        // TestMarkPaid, the same press hides the banner, and a reload no longer shows it.
        Click("NoAds");
        Assert.Contains("Purchase failed: noads", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));
        UnityPurchasing.TestMarkPaid("noads");
        Click("NoAds");
        Assert.Contains("banner hidden", output.ToString());
        Load(true);
        Assert.DoesNotContain("banner shown", output.ToString());
    }

    [Fact]
    public void Restore_FindsNothingForAnUnpaidPlayer()
    {
        // A restore with nothing paid leaves noads at 0. Once the product is marked paid, a
        // restore saves 1.
        Click("Restore");
        Assert.Equal(0, PlayerPrefs.GetInt("noads"));
        UnityPurchasing.TestMarkPaid("noads");
        Click("Restore");
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));
    }

    [Fact]
    public void Share_OnePressPerShowingOfTheMenu()
    {
        PlayerPrefs.SetInt("skin2", 0);
        Load(true);
        Click("Share");
        // Share takes one press per showing of the menu. Losing a run and restarting shows the
        // menu again and allows another press.
        Assert.False(scene.Click("Share"));
        Click("Play");
        EngineHost.Run(3);
        Click("Restart");
        Assert.True(scene.Click("Share"));
    }

    [Fact]
    public void ChosenLanguage_IsSavedAndReadBack()
    {
        // With no language chosen, "err" is returned. A chosen language is then both set and
        // saved.
        Assert.Equal("err", C_LanguageController.GetLangFromUser());
        C_LanguageController.f_SetLang("ru");
        Assert.Equal("ru", C_LanguageController._lang);
        Assert.Equal("ru", C_LanguageController.GetLangFromUser());
    }

    [Theory]
    [InlineData(100, 0.5f)]
    [InlineData(300, 1f)]
    public void CoinPanel_ShowsCountOf200_FillClampedAtTheMark(int coins, float fill)
    {
        // The fill is coins / 200, capped at 1: 100 gives 0.5 and 300 gives 1. The label shows
        // 300/200 even after a reload, so only the fill is capped.
        scene.gameController.CoinCount = coins;
        Assert.Equal(coins + "/200", scene.coinPanel.coinText.text);
        Assert.Equal(fill, scene.coinPanel.slidepanel.fillAmount);
        Load(true);
        Assert.Equal(coins + "/200", scene.coinPanel.coinText.text);
    }
}
