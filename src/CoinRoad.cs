/*
 * A coin pickup that fades in over 0.5 s. Once another collider's center comes within 0.5 units,
 * it plays a sound, spawns the particle and adds one coin.
 */
using UnityEngine;
using DG.Tweening;

public class CoinRoad : MonoBehaviour
{
    public GameController gameController;
    public BoxCollider2D coinCollider;
    public GameObject particle;

	// Use this for initialization
	void Start ()
    {
        GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
        GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (Vector2.Distance(coinCollider.bounds.center, other.bounds.center)< 0.5f)
        {
            gameController.soundController.PlaySound(MainClipType.getCoin);
            // Disabling the collider ends further trigger callbacks, so the coin is counted once.
            coinCollider.enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
            Instantiate(particle, this.transform.position, Quaternion.identity);
            gameController.CoinCount++;
        }
    }

}
