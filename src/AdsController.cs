/*
 * Grants coins for rewarded actions and keeps a falling payout ladder for rewarded ads, stored in
 * PlayerPrefs, that resets after a rest period. On each launch, Awake compares the saved
 * rest-start time with now to decide whether the ladder restarts. The static ButtonController
 * events drive the rest. OnAdStarted records which offer was used and hides the bottom panel, then
 * OnAdFinish sends that type to the matching panel; the Share and Ruletka panels later call
 * GetCoin.
 */
using System;
using UnityEngine;

public class AdsController : MonoBehaviour
{

    /// <summary>
    /// Position on the payout ladder: 0 pays 50, and any value from 5 up pays 5.
    /// </summary>
    public int coinStep;

    public GameController gameController;

    public Ads ads;
    public Gift adsGift;
    public Share adsShare;
    public Ruletka adsRuletka;

    public AdType curentAdType;
    public int shareCoinCount = 15;
    public int timeRecoveryIsActive;
    public DateTime curentDate = new DateTime();
    public DateTime lastTime = new DateTime();

    /// <summary>
    /// The events are static and would keep calling this instance, so the handlers must be removed
    /// again in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        ButtonController.OnAdFinish += OnAdFinished;
        ButtonController.OnAdStarted += OnAdStarted;
    }

    private void OnDisable()
    {
        ButtonController.OnAdFinish -= OnAdFinished;
        ButtonController.OnAdStarted -= OnAdStarted;
    }

    void Awake()
    {

        // LoadFirstStart writes 0 when the key is missing, so a fresh install takes this branch
        // once and then marks the flag.
        if (LoadFirstStart() == 0)
        {
            SetFirstStart();
            SaveStartRestTime();
            coinStep = 0;
            gameController.SaveSkinItemState();
        }
        else
        {
            // Parses the string that SaveStartRestTime wrote with the general "G" format.
            lastTime = DateTime.Parse(LoadStartRestData());
            curentDate = DateTime.Now;
            // A reset starts a new rest period.
            if ((curentDate - lastTime).TotalHours > 23)
            {
                coinStep = 0;
                SaveStartRestTime();
            }
            else
            {
                // The saved value is one below the step reached, as SetCoinStep stores it.
                coinStep = LoadCoinStep();

            }

        }

    }

    public void GetCoin(int coinCout)
    {
        gameController.CoinCount += coinCout;
    }

    /// <summary>
    /// Each call returns the payout for the current step, then advances and saves. The payouts run
    /// 50, 40, 30, 20, 10, then 5 for every call until the next reset. From step 0 a call returns
    /// 50 and leaves coinStep at 1.
    /// </summary>
    public int GetCoinAdsIteration()
    {
        switch (coinStep)
        {
            case 0:
                {
                    coinStep++;
                    SetCoinStep();
                    return 50;
                }
            case 1: 
                {
                   coinStep++;
                    SetCoinStep();
                    return 40;
                }
            case 2: 
                {
                  coinStep++;
                    SetCoinStep();
                    return 30;
                }
            case 3: { 
                   coinStep++;
                    SetCoinStep();
                    return 20;
                }
            case 4: 
                {
                   coinStep++;
                    SetCoinStep();
                    return 10;
                }
            default:
                {
                   coinStep++;
                    SetCoinStep();
                    return 5;
                }

        }
    }

    public int GetCoinGift()
    {

        // Random.Range with integer bounds excludes the upper one, so 0 to 9 are equally likely.
        // The value 9 falls to default, and the ten payouts average 27.5 coins.
        switch (UnityEngine.Random.Range(0, 10))
        {
            case 0:
                {
                 
                    return 50;
                }
            case 1:
                {
                  
                    return 40;
                }
            case 2:
                {
                  
                    return 30;
                }
            case 3:
                {
                   
                    return 20;
                }
            case 4:
                {
                   
                    return 10;
                }
            case 5:
                {
                    
                    return 15;
                }
            case 6:
                {
                   
                    return 25;
                }
            case 7:
                {
                  
                    return 35;
                }
            case 8:
                {
                  
                    return 45;
                }
            default:
                {
                    
                    return 5;
                }

        }
    }


    void OnAdFinished()
    {

        // Relies on OnAdStarted having set curentAdType first. Share goes to its window path; the
        // other types start their burst animation.
        switch (curentAdType)
        {
            case AdType.AD:
                ads.AnimationBurstActive();
                break;

            case AdType.Gist:
                adsGift.AnimationBurstActive();
                break;

            case AdType.Share:
                adsShare.OpenShareWindow();
                break;

            case AdType.Rulet:
                adsRuletka.AnimationBurstActive();
                break;

            default:
                break;
        }

     
    }

    void OnAdStarted(AdType adType)
    {
        curentAdType = adType;
        // The bottom panel stays hidden until a panel's payout shows it again.
        gameController.menuController.HideBotPanel();
    }


    string LoadStartRestData()
    {
       

        // Stamping the current time when the key is missing gives Awake a time to parse.
        if (!PlayerPrefs.HasKey("lasttime"))
        {
            SaveStartRestTime();
        }

        return PlayerPrefs.GetString("lasttime");
    }
    void SaveStartRestTime()
    {
        PlayerPrefs.SetString("lasttime", DateTime.Now.ToString("G"));
    }

    void SetFirstStart()
    {

        PlayerPrefs.SetInt("firstStart", 1);
    }
    int LoadFirstStart()
    {

        if (!PlayerPrefs.HasKey("firstStart"))
        {
            PlayerPrefs.SetInt("firstStart", 0);
        }

        return PlayerPrefs.GetInt("firstStart");
    }
    void SetCoinStep()
    {

        // Called once the step has moved past the offer now shown; that offer's step is saved, so
        // a new launch shows it again.
        PlayerPrefs.SetInt("coinStep", coinStep - 1);
    }
    int LoadCoinStep()
    {

        if (!PlayerPrefs.HasKey("coinStep"))
        {
            PlayerPrefs.SetInt("coinStep", 0);
        }

        return PlayerPrefs.GetInt("coinStep");
    }

}
