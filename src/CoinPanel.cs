/*
 * Shows the coin count against a fixed 200 as text and as image fill; 50 coins gives "50/200" and
 * fill 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPanel : MonoBehaviour
{
    public Image slidepanel;
    public Text coinText;

    void OnEnable()
    {
        GameController.OnCoinChange += OnCoinChange;
    }

    void OnDisable()
    {
        GameController.OnCoinChange -= OnCoinChange;
    }

    void OnCoinChange(int coin)
    {
        coinText.text =  coin.ToString()+"/200";
        slidepanel.fillAmount = (float)coin / 200;

    }

}
