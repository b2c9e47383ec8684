/*
 * Fills this object's SpriteRenderer sprite or UI Text from an ru/en pair chosen by
 * C_LanguageController._lang. It does so once at Start and again whenever the language handler is
 * invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_LocalizationObject : MonoBehaviour
{
	[SerializeField]
	 LabelType _type;
	[SerializeField]
	C_LabelSprite sprite;
	[SerializeField]
	C_LabelText text;
	private void Awake ()
	{
		C_LanguageController.handler += fInit;
	}

	private void Start()
	{
		fInit();
	}

	void fInit ()
	{

		// If the component for the selected type is missing, the object is left unchanged.
		switch (_type) {
		case LabelType.Sprite:
			if (GetComponent<SpriteRenderer> () != null) {
                GetComponent<SpriteRenderer>().sprite = sprite.f_Choose();
			}
			break;
		case LabelType.Text:

			if (GetComponent<Text> () != null) {
				GetComponent<Text>().text = text.f_Choose();
			}
			break;
		}

	}
}

[System.Serializable]
public class C_LabelSprite
{
	public Sprite _ru, _en;

	public Sprite f_Choose ()
	{
        Debug.Log("dsds");

		// Any code other than "ru", such as "err" or null, gets the English asset.
		switch (C_LanguageController._lang) {
		case "en":
			return _en;
		case "ru":
			return _ru;
		default:
			return _en;
		}
	}
}

[System.Serializable]
public class C_LabelText
{
	public string _ru, _en;

	public string f_Choose ()
	{

		switch (C_LanguageController._lang) {
		case "en":
			return _en;
		
		case "ru":
			return _ru;
		default:
			return _en;
		}
	}
}
