/*
 * Switches between gameplay and a pause panel by toggling the HUD, the pause panel and the input
 * object, and by setting the time scale. Menu and Exit restore play, fade to black, and one second
 * later load scene 1 or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour 
{
	public GameObject HUD;
	public GameObject pause;
	public GameObject input;

	void Start()
    {
		// timeScale persists across scene loads, so each scene starts unpaused here.
		SetUnpaused ();
    }
	private void Loading()
	{
		SetUnpaused ();
		SceneManager.LoadScene (1);
	}

	void Update()
	{

	}

	private void Exiting()
	{
		SetUnpaused ();
		Application.Quit();
	}

	public void SetPaused()
	{
		HUD.SetActive (false);
		pause.SetActive (true);
		input.SetActive (false);
		// InputManager treats any scale below 0.1 as paused.
		Time.timeScale = 0.00001f;
	}

	public void SetUnpaused()
	{
		Time.timeScale = 1;
		HUD.SetActive (true);
		pause.SetActive (false);
		input.SetActive (true);
	}

	public void Menu()
	{
		// Invoke and the fade run on scaled time, so at 0.00001 the one-second delay would take
		// about 100000 seconds.
		SetUnpaused ();
		if (!IsInvoking ("Loading")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("Loading", 1f);
		}
	}

	public void Exit()
	{
		SetUnpaused ();
		if (!IsInvoking ("Exiting")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("Exiting", 1f);
		}
	}

}
