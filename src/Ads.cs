/*
 * Runs a reward panel's looping promo animation and its claim burst. Enabling the panel builds
 * four endless DOTween sequences that pulse the amount text, coin icon, ad image and promo text,
 * and disabling it kills them. A tap locks the image and starts a coroutine that shakes the image
 * and reveals the reward. Four seconds in, it credits cointads through the controller and restarts
 * the promo, then unlocks taps two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ads : MonoBehaviour
{
    public Text coinText;
    public Image coinImage;
    public Image AdsImage;
    public Text promoText;
    public Text getCoinText;
    public int cointads;
    public AdsController adsController;
    public ParticleSystem particleCoins;
    /// <summary>
    /// Each sequence is created in OnEnable and killed in ResetAnimation, so it exists only while
    /// the panel is enabled.
    /// </summary>
    private Sequence coinSequence;
    private Sequence coinImageSequence;
    private Sequence adsSequence;
    private Sequence promoSequence;
    public GameController gameController;
    private void OnEnable()
    {
        coinSequence = DOTween.Sequence();
        coinImageSequence = DOTween.Sequence();
        adsSequence = DOTween.Sequence();
        promoSequence = DOTween.Sequence();
        AnimationPromoStart();
    }
    private void OnDisable()
    {
        ResetAnimation();
    }
    private void AnimationPromoStart()
	{
        promoText.gameObject.SetActive(true);
        coinText.gameObject.SetActive(true);
        coinImage.gameObject.SetActive(true);
        AdsImage.gameObject.SetActive(true);
        // The amount is read once and kept in cointads until the burst credits it, so the burst
        // pays the number the texts show and showing the panel again takes no further step.
        if (cointads == 0)
        {
            cointads = adsController.GetCoinAdsIteration();
        }
        coinText.text = "+" + cointads.ToString();
        getCoinText.text = "+" + cointads.ToString();
        coinSequence.Append(coinText.DOFade(0f, 0.5f));
        // PrependInterval puts the 0.5 s pause first, so each loop is a 0.5 s hold, a 0.5 s fade
        // out and a 0.5 s fade in, 1.5 s in all, repeated forever by SetLoops(-1).
        coinSequence.PrependInterval(0.5f);
        coinSequence.Append(coinText.DOFade(1f, 0.5f));
        coinSequence.SetLoops(-1);
        
        coinImageSequence.Append(coinImage.DOFade(0f, 0.5f));
        coinImageSequence.PrependInterval(0.5f);
        coinImageSequence.Append(coinImage.DOFade(1f,0.5f));
        coinImageSequence.SetLoops(-1);

        adsSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
        // The second tween to yellow holds the colour for 0.5 s, so with the leading pause and the
        // return to white each cycle lasts 2 s.
        adsSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
        adsSequence.PrependInterval(0.5f);
        adsSequence.Append(AdsImage.DOColor(Color.white, 0.5f));
        adsSequence.SetLoops(-1);

        promoSequence.Append(promoText.DOFade(0f, 0.3f));
        promoSequence.PrependInterval(0.3f);
        promoSequence.Append(promoText.DOFade(1f, 0.3f));
        promoSequence.SetLoops(-1);
    }
    private void ResetAnimation()
	{
        coinSequence.Kill();
        coinImageSequence.Kill();
        adsSequence.Kill();
        promoSequence.Kill();
        // Killed tweens stop wherever they are, possibly at zero alpha, so colours go back to
        // opaque white for the next enable.
        coinText.color = Color.white;
        coinImage.color = Color.white;
        AdsImage.color = Color.white;
        promoText.color = Color.white;
    }
    public void AnimationBurstActive()
    {
        // Blocks further taps until the coroutine restores raycasts, 6 s after the burst starts.
        AdsImage.raycastTarget = false;
        // Run by the controller, so hiding the panel during the burst does not stop the payout.
        adsController.StartCoroutine(cAnimationBurst());
    }
    private System.Collections.IEnumerator cAnimationBurst()
    {
        promoText.gameObject.SetActive(false);
        coinText.gameObject.SetActive(false);
        coinImage.gameObject.SetActive(false);
        AdsImage.transform.DOShakeScale(2f, 0.2f, 15, 0).OnComplete(() =>
        {
            AdsImage.gameObject.SetActive(false);
            getCoinText.transform.DOScale(Vector3.one, 0.5f); particleCoins.Play(); gameController.soundController.PlaySound(MainClipType.getCoin);
        }
        ).WaitForCompletion();
        // WaitForCompletion's result is not yielded, so these 4 s count from the start of the 2 s
        // shake, leaving about 2 s for the revealed reward.
        yield return new WaitForSeconds(4);
        // Collapses the reward text so it stays hidden until the next burst scales it up.
        getCoinText.transform.localScale = Vector3.zero;
        adsController.gameController.menuController.ShowBotPanel();
        adsController.GetCoin(cointads);
        cointads = 0;
        AnimationPromoStart();
        yield return new WaitForSeconds(2);
        AdsImage.raycastTarget = true;
    }
}
