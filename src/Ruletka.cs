using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;

/// <summary>
/// Prize-wheel panel: spins the arrow idly while shown, then on a finished rewarded ad decelerates
/// it, pays the sector it stops on and restarts the idle animation.
/// </summary>
public class Ruletka : MonoBehaviour
{

	    public Image AdsImage;
        public Text promoText;

        public GameObject adsPanel;

        public GameObject arrow;
        public Text getCoinText;
        public int cointads;
        public AdsController adsController;
        public ParticleSystem particleCoins;


        public RuletkaArrow ruletkaArrow;
        public List<Color> colors = new List<Color>();



        Sequence adsRuletkaSequence;
        Sequence promoRuletkaSequence;
        Tween arrowRotate;
        public GameController gameController;


        void OnEnable()
        {

            // Fresh sequences every enable because ResetAnimation kills the previous ones on
            // disable, and a killed sequence cannot be reused.
            adsRuletkaSequence = DOTween.Sequence();
            promoRuletkaSequence = DOTween.Sequence();

            AnimationPromoStart();
        }

        void OnDisable()
        {
            ResetAnimation();
        }


        /// <summary>
        /// Also called again at the end of a spin, which restarts the idle spin and appends onto the
        /// same sequence objects rather than creating new ones.
        /// </summary>
        void AnimationPromoStart()
        {

            // Relative 360-degree turn per second, looped forever, so the idle spin never stops on
            // its own; it is killed when a real spin starts. A spin still on the arrow is killed
            // first, so showing the panel again does not stack a second one.
            arrow.transform.DOKill();
            arrowRotate = arrow.transform.DORotate(new Vector3(0, 0, 360), 1)
                .SetRelative()
			    .SetLoops(-1)
			    .SetEase(Ease.Linear);

            adsPanel.SetActive(true);
            arrow.GetComponent<Image>().color = Color.white;
            arrow.gameObject.SetActive(true);

            adsRuletkaSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
            adsRuletkaSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
            // The half-second delay is inserted before everything already appended, so each loop
            // waits first, then turns yellow, then white.
            adsRuletkaSequence.PrependInterval(.5f);
            adsRuletkaSequence.Append(AdsImage.DOColor(Color.white, 0.5f));
            adsRuletkaSequence.SetLoops(-1);



            promoRuletkaSequence.Append(promoText.DOFade(0.0f, 0.3f));
            promoRuletkaSequence.PrependInterval(.3f);
            promoRuletkaSequence.Append(promoText.DOFade(1.0f, 0.3f));
            promoRuletkaSequence.SetLoops(-1);




        }


        /// <summary>
        /// Colours are forced back to white because killing a tween leaves the target at whatever
        /// mid-fade value it had reached.
        /// </summary>
        void ResetAnimation()
        {
            adsRuletkaSequence.Kill();
            promoRuletkaSequence.Kill();

            AdsImage.color = Color.white;
            promoText.color = Color.white;

        }


        public void AnimationBurstActive()
        {
            arrowRotate.Kill();
            // Blocks further taps on the panel until the payout coroutine restores it two seconds
            // after paying.
            adsPanel.GetComponent<Image>().raycastTarget = false;

            adsPanel.SetActive(false);

            // Run by the controller, so hiding the panel during the spin does not stop the payout.
            adsController.StartCoroutine(cAnimationBurst());
        }


        IEnumerator cAnimationBurst()
        {

            // Initial speed is in degrees per frame and drops by one per second, so a start of 5
            // to 15 gives a spin of 5 to 15 seconds whose total angle depends on frame rate.
            float speedRotate = Random.Range(5f, 15f);

            while (speedRotate > 0)
            {
                arrow.transform.Rotate(new Vector3(0f, 0f, speedRotate));
                speedRotate -= Time.deltaTime;
                yield return null;
            }

            // The prize is whichever sector the arrow trigger last entered; curent must already be
            // set or this throws.
            cointads = ruletkaArrow.curent.GetComponent<RuletkaSector>().coin;
            getCoinText.text = "+" + cointads;

            arrow.transform.DOShakeScale(2, .2f).OnComplete(() =>
            {
                arrow.gameObject.SetActive(false);
                getCoinText.transform.DOScale(Vector3.one, .5f);
                particleCoins.Play();
                gameController.soundController.PlaySound(MainClipType.getCoin);
            }).WaitForCompletion();



            // For two seconds the arrow flickers through random colours from the list; the list
            // must not be empty.
            float timetmp = Time.time;

            while (Time.time - timetmp < 2)
            {
                print("11");
                yield return new WaitForSeconds(.02f);
                arrow.GetComponent<Image>().color = colors[Random.Range(0, colors.Count)];
            }


            yield return new WaitForSeconds(4f);

            getCoinText.DOFade(0f, 0.5f).OnComplete(() =>
            {
                getCoinText.transform.localScale = Vector3.zero;
                getCoinText.color = Color.white;
            });


            // Coins are granted only after the full animation.
            adsController.gameController.menuController.ShowBotPanel();

            adsController.GetCoin(cointads);

            AnimationPromoStart();

            yield return new WaitForSeconds(2f);

            adsPanel.GetComponent<Image>().raycastTarget = true;

        }


}
