/*
 * Moves itself to the world origin, then serves menu buttons that fade to black over half a
 * second. One second later they load scene index 1, load scene index 2, clear PlayerPrefs and load
 * scene 2, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DiedScreen : MonoBehaviour {

	void Start () {

		transform.parent = null;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;

	}

	void Loading(){


		SceneManager.LoadScene(1, LoadSceneMode.Single);

	}

	void LoadingFromSave(){

		SceneManager.LoadScene(2, LoadSceneMode.Single);
		
	}

	void LoadingNewGame(){
		
		PlayerPrefs.DeleteAll();

		SceneManager.LoadScene(2, LoadSceneMode.Single);
		
	}

	void Exiting(){
		
		Application.Quit();
		
	}

	public void Menu(){

		// While the delayed action is still pending, the IsInvoking check ignores repeated
		// presses.
		if (!IsInvoking ("Loading")) {

			FadeInOut.FadeOut(Color.black, 0.5f);
			Invoke("Loading", 1f);

		}
	}

	public void Exit(){
		
		if (!IsInvoking ("Exiting")) {
			FadeInOut.FadeOut(Color.black, 0.5f);
			Invoke("Exiting", 1f);
		}
	}

	public void LoadFromSave(){
		
		if (!IsInvoking ("LoadingFromSave")) {
			
			FadeInOut.FadeOut(Color.black, 0.5f);
			Invoke("LoadingFromSave", 1f);
		}
	}

	public void NewGame(){
		if (!IsInvoking ("LoadingNewGame")) {
			FadeInOut.FadeOut(Color.black, 0.5f);
			Invoke("LoadingNewGame", 1f);
		}
	}
}
