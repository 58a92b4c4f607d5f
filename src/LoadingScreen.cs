/*
 * Loads scene 3 in the background with activation held back, showing a percentage and a rotating
 * loader. It reveals the start button once progress passes 0.89, and cycles random tips with a
 * fade. Play fades the screen to black, and one second later Loading removes the menu music object
 * and lets the scene activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour 
{
//объекты интерфейса
	public GameObject startButton;
	public GameObject loader;
	public GameObject loaderIMG;
	private Localisation localisationClass;
	private Language savedLanguage;
	public EventSystem eventSystem;
	public Text advice, loading;
	//происходящее за кадром и таймер
	private AsyncOperation async;
	public string [] ruAdvice,engAdvice;
	public float adviceTime=7;
	private Color advColor;

	IEnumerator Start()
	{
		localisationClass = FindObjectOfType<Localisation> ();
		// The first tip is shown one second in and faded in at two seconds. ChangeAdvice then
		// reschedules this same out, change, in cycle every adviceTime seconds.
		Invoke ("FadeOut", 0);
		Invoke ("ChangeAdvice", 1);
		Invoke ("FadeIn", 2);
		async = SceneManager.LoadSceneAsync (3);
		async.allowSceneActivation = false;
		while (!async.isDone) 
		{
			// With activation held back, progress stops at 0.9, so it is rescaled: 0.45 shows 50%
			// and 0.9 shows 100%.
			loading.text = (async.progress / 0.9 * 100).ToString ("F0") + "%";
			yield return null;
		}
	}

	void Update()
	{
		if (async.progress > 0.89f) 
		{
			startButton.SetActive (true);
			loader.SetActive (false);
		}
		// FadeIn and FadeOut only set advColor. The visible color eases toward it here each frame.
		advice.color = Color.Lerp (advice.color, advColor, Time.deltaTime * 5);
		loaderIMG.transform.Rotate(new Vector3(0,0,145 * -Time.deltaTime));
	}

//При загрузке надо называть постоянный музыкальный объект главного меню "MainMenuTheme", чтобы удалялся
	private void Loading()
	{
		GameObject obj = GameObject.Find ("MainMenuTheme");
		Destroy (obj);
		async.allowSceneActivation = true;
	}
	void ChangeAdvice()
	{	
		if (localisationClass.currentLanguage == Language.russian) {
			// Random.Range with ints excludes the upper bound, so the index stays in range. An
			// empty array still throws.
			advice.text = ruAdvice [Random.Range (0, ruAdvice.Length)];
		} else {
			advice.text = engAdvice [Random.Range (0, engAdvice.Length)];
		}
		savedLanguage = localisationClass.currentLanguage;
		Invoke ("FadeOut", adviceTime - 1);
		Invoke ("ChangeAdvice", adviceTime);
		Invoke ("FadeIn", adviceTime + 1);
	}

	void FadeIn()
	{
		advColor = new Color (1,1,1,1);
	}
	void FadeOut()
	{
		advColor = new Color (0,0,0,0);
	}

	public void Play()
	{
		// Repeated presses within the one-second delay schedule Loading only once.
		if (!IsInvoking ("Loading")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("Loading", 1f);
		}
	}
}
