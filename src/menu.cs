/*
 * Handles main-menu buttons. Play and Exit fade the screen to black, then one second later load
 * scene 2 or quit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour 
{
	public EventSystem eventSystem;

	private void Loading()
	{
		SceneManager.LoadScene (2);
		// LoadScene finishes at the end of the frame, so this flag is still written.
		PlayerPrefs.SetInt ("SavedProgress", 1);
	}

	private void Exiting()
	{
		Application.Quit();
	}

	public void Play()
	{
		// Prevents a second click within the delay from scheduling another load.
		if (!IsInvoking ("Loading")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("Loading", 1f);
		}
	}

	public void Exit()
	{
		if (!IsInvoking ("Exiting")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("Exiting", 1f);
		}
	}

	public void ChangeFirstSelected (Transform obj)
	{
		eventSystem.SetSelectedGameObject (obj.gameObject);
	}

	public void ClearProgress ()
	{
		if (PlayerPrefs.HasKey ("SavedProgress")) 
		{
			// Wipes every PlayerPrefs key, not only SavedProgress, and only when that key exists.
			PlayerPrefs.DeleteAll ();
		}
	}
}
