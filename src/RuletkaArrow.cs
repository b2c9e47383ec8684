/*
 * Tracks the roulette sector the arrow last entered, showing its image and hiding the previous
 * one; Ruletka pays out curent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuletkaArrow : MonoBehaviour
{

   public GameObject curent;
   public GameObject last;
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        last = curent;
        // curent must already be assigned before the first trigger arrives.
        last.GetComponent<Image>().enabled = false;
       
        curent = other.gameObject;
        curent.GetComponent<Image>().enabled = true;
      
    }


}
