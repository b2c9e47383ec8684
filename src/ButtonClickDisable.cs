/*
 * Makes its Button non-interactable once clicked and interactable again whenever the object is
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickDisable : MonoBehaviour
{

	public void ButtonClick()
	{
		gameObject.GetComponent<Button>().interactable = false;
	}

	private void OnDisable()
	{
		gameObject.GetComponent<Button>().interactable = true;
	}

}
