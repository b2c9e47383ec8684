/*
 * Picks a language code from the device language into the static _lang at Awake, which localized
 * labels read. The handler field is the refresh hook that C_LocalizationObject subscribes to.
 */
using UnityEngine;

public class C_LanguageController : MonoBehaviour
{

	public static string _lang;
	public delegate void SwitchLang ();
	public static SwitchLang handler;
	private void Awake ()
	{
		_lang = f_GetSystemLang ();
	}

	//language
	public static string f_GetSystemLang ()
	{
		// Only Russian, Belarusian and Ukrainian give "ru"; every other language, Spanish, French
		// and Portuguese included, gives "en".
		if (Application.systemLanguage == SystemLanguage.English) {
			return "en";
		}

		if (Application.systemLanguage == SystemLanguage.Spanish) {
			return "en";
		}
		if (Application.systemLanguage == SystemLanguage.French) {

			return "en";
		}
		if (Application.systemLanguage == SystemLanguage.Portuguese) {
			return "en";
		}
		if (Application.systemLanguage == SystemLanguage.Russian) {
			return "ru";
		}
		if (Application.systemLanguage == SystemLanguage.Belarusian) {
			return "ru";
		}
		if (Application.systemLanguage == SystemLanguage.Ukrainian) {
			return "ru";
		}

	
		return "en";
	}

	public static void f_SetLang (string lang)
	{
		_lang = lang;
		SaveLangFromUser (lang);
	}

	public static void SaveLangFromUser (string lang)
	{
		PlayerPrefs.SetString ("lang", lang);
	}

	public static string GetLangFromUser ()
	{
		if (PlayerPrefs.HasKey ("lang")) {
			return PlayerPrefs.GetString ("lang");
		} else {
			// "err" marks that no choice has been saved.
			return "err";
		}

	}
}
