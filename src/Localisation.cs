/*
 * Start splits both language text assets on '$' into string tables, dropping empty pieces. It then
 * picks the saved language, or on the first run Russian for a Russian system and English
 * otherwise, and applies it. SetLanguage writes the choice to Settings.language and, when asked,
 * to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Localisation : MonoBehaviour {

	public string[] russian;
	public string[] english;
	public int count;
	public TextAsset russianSource;
	public TextAsset englishSource;
	public Language currentLanguage;
	private int currentLangValue;


	// Use this for initialization
	IEnumerator Start () {

		char[] delimiter = {'$'};
		russian = russianSource.text.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
		english = englishSource.text.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);

		if (PlayerPrefs.HasKey ("currentLanguage")) {
			currentLangValue = PlayerPrefs.GetInt ("currentLanguage");
		} else {
			if (Application.systemLanguage == SystemLanguage.Russian) {
				currentLangValue = 0;
			} else {
				currentLangValue = 1;
			}
		}

		SetLanguage (currentLangValue, true);
		return null;
	}
	

	public void SetLanguage(int value, bool save){

		// A value of 0 means Russian, and any other value, not only 1, selects English.
		if (value == 0) {
			currentLanguage = Language.russian;
		} else {
			currentLanguage = Language.english;
		}
		Settings.language = value;

		if (save) {
			SaveLanguage(value);
		}

	}

	public void SaveLanguage(int value){

		PlayerPrefs.SetInt("currentLanguage", value);

	}

}
