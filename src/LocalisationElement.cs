/*
 * Shows string number index from the Localisation tables in this Text and applies it again
 * whenever the current language changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalisationElement : MonoBehaviour {

	private Localisation localisationClass;
	/// <summary>
	/// This is nullable, so the first Update always applies the text, because null never equals a
	/// language.
	/// </summary>
	private Language? savedLanguage;
	private Text text;
	public int index;

	void Start () {
		localisationClass = FindObjectOfType<Localisation> ();
		text = GetComponent<Text> ();
		// Before Localisation has read its strings, Update applies them once they are there.
		if (localisationClass.english.Length > 0)
			Apply ();
	}

	void Update(){
		if (localisationClass.currentLanguage != savedLanguage)
			Apply();
	}

	public void Apply(){
		if (localisationClass.currentLanguage == Language.russian) {
			// index counts from 1, so index 1 reads the first entry.
			text.text = localisationClass.russian [index-1];
		} else {
			text.text = localisationClass.english [index-1];
		}
		savedLanguage = localisationClass.currentLanguage;

	}

}
