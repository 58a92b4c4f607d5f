/*
 * Every 0.2 s a coroutine compares the squared camera distance with each squared LODSettings
 * threshold, shows one element of LODElements and hides the rest. When sceneName is not its
 * default, showing element 0 loads that scene additively, and hiding element 0 unloads it. The
 * loaded flag stops a second load or unload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelOfDetailGroup : MonoBehaviour {

	public GameObject[] LODElements;
	public string sceneName = "Scene";
	private Transform myTransform;
	private Transform cameraTransform;
	private RaycastHit hit;
	private float distance;
	private bool loaded;

	void Awake(){
		loaded = false;
		myTransform = gameObject.transform;
		cameraTransform = Camera.main.transform;
	}

	void Start(){
		StartCoroutine ("LODLoad");
	}

	void OnEnable(){
		StartCoroutine ("LODLoad");
	}

	IEnumerator LODLoad(){
		while (true) {

			if (!cameraTransform) {
				cameraTransform = Camera.main.transform;
			}

			distance = (myTransform.position - cameraTransform.position).sqrMagnitude;
			for (int i = 0; i < LODSettings.lodDistances.Length; i++) {
				// Thresholds are checked in order, and a later one that passes overrides an
				// earlier one. With thresholds 5.5 and 10, at 8 units (64) element 0 shows and at
				// 12 units (144) element 1 wins. Inside 5.5 units nothing changes.
				if (Mathf.Pow (LODSettings.lodDistances [i], 2) < distance) {
					foreach (GameObject item in LODElements) {
						if (item.activeSelf && item != LODElements[i]) {
							item.SetActive (false);
						}
					}
					LODElements [i].SetActive (true);
				}
			}

			if (sceneName != "Scene") {
				if (LODElements [0].activeSelf && !loaded) {
					SceneManager.LoadSceneAsync (sceneName, LoadSceneMode.Additive);
					loaded = true;
				} else if (!LODElements [0].activeSelf && loaded) {
					Unload ();
				}
			}
			
			yield return new WaitForSeconds (.2f);
		
		}
	}


	void Unload () {
		if (sceneName != "Scene" && loaded) {
			SceneManager.UnloadSceneAsync (sceneName);
			loaded = false;
		}
	}


	void OnDisable(){
		Unload ();
		StopAllCoroutines ();
	}
}
