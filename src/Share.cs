/*
 * Runs the share offer panel. On enable it builds looping DOTween pulses on the promo text, coin
 * text, coin image and ad image, showing shareCoinCount from AdsController. When AdsController
 * gets a finished Share event, it calls OpenShareWindow, which closes the menu's share window and
 * starts a burst coroutine on adsController. The coroutine shakes, reveals the amount and plays
 * particles and sound, then the bottom panel returns, the coins are added and clicks are
 * re-enabled. OnDisable kills the pulses and resets colors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Share : MonoBehaviour
{
        public Text coinText;
        public Image coinImage;
        public Image AdsImage;
        public Text promoText;

        public Text getCoinText;
        public int cointads;
        public AdsController adsController;
        public ParticleSystem particleCoins;
        public GameObject ShareWindow;


        Sequence coinShareSequence;
        Sequence coinShareImageSequence;
        Sequence adsShareSequence;
        Sequence promoShareSequence;
        public GameController gameController;


        void OnEnable()
        {
            // New sequences are built on each enable, because killed DOTween sequences cannot be
            // reused.
            coinShareSequence = DOTween.Sequence();
            coinShareImageSequence = DOTween.Sequence();
            adsShareSequence = DOTween.Sequence();
            promoShareSequence = DOTween.Sequence();

            AnimationPromoStart();
        }

        void OnDisable()
        {
            ResetAnimation();
        }


        void AnimationPromoStart()
        {

            promoText.gameObject.SetActive(true);
            coinText.gameObject.SetActive(true);
            coinImage.gameObject.SetActive(true);
            AdsImage.gameObject.SetActive(true);

            // Read on every enable, so a changed shareCoinCount shows the next time the panel
            // appears.
            cointads = adsController.shareCoinCount;
            coinText.text = "+" + cointads.ToString();
            getCoinText.text = "+" + cointads.ToString();


            coinShareSequence.Append(coinText.DOFade(0.0f, 0.5f));
            // PrependInterval puts a 0.5 s pause before the fades, so one loop lasts 1.5 s.
            coinShareSequence.PrependInterval(.5f);
            coinShareSequence.Append(coinText.DOFade(1.0f, 0.5f));
            coinShareSequence.SetLoops(-1);

            coinShareImageSequence.Append(coinImage.DOFade(0.0f, 0.5f));
            coinShareImageSequence.PrependInterval(.5f);
            coinShareImageSequence.Append(coinImage.DOFade(1.0f, 0.5f));
            coinShareImageSequence.SetLoops(-1);

            adsShareSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
            // The second yellow tween holds the color. One loop is a 0.5 s pause, 0.5 s to yellow,
            // 0.5 s hold and 0.5 s back to white, 2 s in all.
            adsShareSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
            adsShareSequence.PrependInterval(.5f);
            adsShareSequence.Append(AdsImage.DOColor(Color.white, 0.5f));
            adsShareSequence.SetLoops(-1);



            promoShareSequence.Append(promoText.DOFade(0.0f, 0.3f));
            promoShareSequence.PrependInterval(.3f);
            promoShareSequence.Append(promoText.DOFade(1.0f, 0.3f));
            promoShareSequence.SetLoops(-1);




        }


        void ResetAnimation()
        {
            coinShareSequence.Kill();
            coinShareImageSequence.Kill();
            adsShareSequence.Kill();
            promoShareSequence.Kill();

            // Killing a tween mid-fade can leave partial alpha or tint, so colors go back to
            // white.
            coinText.color = Color.white;
            coinImage.color = Color.white;
            AdsImage.color = Color.white;
            promoText.color = Color.white;

        }

        
        public void OpenShareWindow()
        {
            // Goes straight to the payout rather than opening any window.
            this.OkBtnPress();
        }
        public void SharingClick()
        {
        }
        public void OkBtnPress()
        {
        adsController.gameController.menuController.ShareWindow.SetActive(false);
        AnimationBurstActive();
        }
        public void AnimationBurstActive()
        {

            AdsImage.raycastTarget = false;

            // Run by the controller, so closing the panel during the burst does not stop the
            // payout.
            adsController.StartCoroutine(cAnimationBurst());
        }


        IEnumerator cAnimationBurst()
        {

                promoText.gameObject.SetActive(false);
            coinText.gameObject.SetActive(false);
            coinImage.gameObject.SetActive(false);

            // The WaitForCompletion result is not yielded, so the 4 s wait below starts together
            // with the 2 s shake, and OnComplete fires about halfway through it.
            AdsImage.transform.DOShakeScale(2, .2f).OnComplete(() =>
                 {
                     AdsImage.gameObject.SetActive(false);
                     getCoinText.transform.DOScale(Vector3.one, .5f);
                     particleCoins.Play();
                     gameController.soundController.PlaySound(MainClipType.getCoin);
                 }).WaitForCompletion();



                yield return new WaitForSeconds(4f);





                // Zero scale hides the amount until the next burst scales it back to one.
                getCoinText.transform.localScale = Vector3.zero;
                   

                adsController.gameController.menuController.ShowBotPanel();

                adsController.GetCoin(cointads);

                yield return new WaitForSeconds(2f);

                // This is about 6 s after the burst began; the ad image stays inactive until the
                // next enable reactivates it.
                AdsImage.raycastTarget = true;

        }


}
