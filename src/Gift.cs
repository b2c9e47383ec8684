/*
 * Runs a gift panel's looping promo animation and its claim burst, with a flag that picks between
 * two reward modes. Each enable starts in free-gift mode with the freegift sprite. After a claim
 * the flag is cleared, so the restarted promo shows the adsgidt sprite. The amount is fetched from
 * GetCoinGift on every promo start and credited through the controller four seconds after the
 * burst begins.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Gift : MonoBehaviour
{
    public Image AdsImage;
    public Text promoText;
    public Text getCoinText;
    public int cointads;
    public AdsController adsController;
    public ParticleSystem particleCoins;
    public bool ifDreeGiftActive = true;
    public GameObject freeGifBtnt;
    public GameObject adsGift;
    public Sprite freegift;
    public Sprite adsgidt;
    public GameController gameController;
    private Sequence adsGiftSequence;
    private Sequence promoGiftSequence;
    private void OnEnable()
    {
        // Every enable brings back free mode, so a claim switches to the ad sprite only until the
        // panel is shown again.
        ifDreeGiftActive = true;
        adsGiftSequence = DOTween.Sequence();
        promoGiftSequence = DOTween.Sequence();
        AnimationPromoStart();
    }
    private void OnDisable()
    {
        ResetAnimation();
    }
    private void AnimationPromoStart()
	{
        if (!ifDreeGiftActive)
        {
            AdsImage.sprite = adsgidt;
        }
        else
        {
            AdsImage.sprite = freegift;
        }
        promoText.gameObject.SetActive(true);
        AdsImage.gameObject.SetActive(true);
        // The amount is fetched again on each start, so every restart may show a new amount.
        cointads = adsController.GetCoinGift();
        getCoinText.text = "+" + cointads.ToString();
        adsGiftSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
        adsGiftSequence.Append(AdsImage.DOColor(Color.yellow, 0.5f));
        adsGiftSequence.PrependInterval(0.5f);
        adsGiftSequence.Append(AdsImage.DOColor(Color.white, 0.5f));
        adsGiftSequence.SetLoops(-1);

        promoGiftSequence.Append(promoText.DOFade(0f, 0.3f));
        promoGiftSequence.PrependInterval(0.3f);
        promoGiftSequence.Append(promoText.DOFade(1f, 0.3f));
        promoGiftSequence.SetLoops(-1);
    }
    private void ResetAnimation()
	{
        adsGiftSequence.Kill();
        promoGiftSequence.Kill();
        // This also unlocks taps, so the image is clickable again if the panel was disabled
        // mid-burst.
        AdsImage.raycastTarget = true;
        AdsImage.color = Color.white;
        promoText.color = Color.white;
    }
    public void AnimationBurstActive()
    {
        AdsImage.raycastTarget = false;
        // Run by the controller, so hiding the panel during the burst does not stop the payout.
        adsController.StartCoroutine(cAnimationBurst());
    }
    private System.Collections.IEnumerator cAnimationBurst()
    {
        promoText.gameObject.SetActive(false);
        AdsImage.transform.DOShakeScale(2f, 0.2f, 15, 0).OnComplete(() =>
            {
                AdsImage.gameObject.SetActive(false);
                getCoinText.transform.DOScale(Vector3.one, 0.5f); particleCoins.Play(); gameController.soundController.PlaySound(MainClipType.getCoin);
            }
            ).WaitForCompletion();
        // The completion wait is not yielded, so these 4 s count from the start of the shake.
        yield return new WaitForSeconds(4);
        getCoinText.transform.localScale = Vector3.zero;
        adsController.gameController.menuController.ShowBotPanel();
        // The flag is cleared before the restart so AnimationPromoStart picks the adsgidt sprite.
        ifDreeGiftActive = false;
        adsController.GetCoin(cointads);
        // Taps are unlocked right after crediting, with no extra delay.
        AdsImage.raycastTarget = true;
        AnimationPromoStart();
    }
}
