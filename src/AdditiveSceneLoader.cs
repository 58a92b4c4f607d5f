/*
 * Additively loads sceneName while this object's mesh is in the main camera's view and the
 * Player-tagged object is nearer than distance. It unloads the scene once the player is out of
 * range, after two seconds out of view, or on disable, and loaded keeps loads and unloads paired.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdditiveSceneLoader : MonoBehaviour {

	public string sceneName = "Scene";

	public float distance = 30f;

	Transform myTransform;
	Transform player;
	MeshRenderer meshRenderer;

	bool loaded;

	void Start () {
		loaded = false;
		myTransform = gameObject.transform;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        meshRenderer = myTransform.GetComponent<MeshRenderer>();
	}

	public bool checkVisible(){

		var planes = GeometryUtility.CalculateFrustumPlanes (Camera.main);

		if (GeometryUtility.TestPlanesAABB (planes, meshRenderer.bounds)) {
			return true;
		}

		return false;
	}

	void Update () {

		if (player == null) {
			return;
		}

		if (checkVisible ()) {
			// The mesh is back in view, so any pending delayed unload is dropped.
			CancelInvoke ("Unload");
			if (Vector3.Distance (player.position, myTransform.position) < distance && !loaded) {
				SceneManager.LoadSceneAsync (sceneName, LoadSceneMode.Additive);
				loaded = true;
			} else if (Vector3.Distance (player.position, myTransform.position) >= distance && loaded) {
				Unload ();
			}

		} else {
			if (!IsInvoking ("Unload")) {
				Invoke ("Unload", 2f);
			}
		}
	}

	void OnDisable ()
	{
		Unload ();
	}


	void Unload(){

		// Does nothing while sceneName keeps its default value.
		if (sceneName != "Scene" && loaded) {
			SceneManager.UnloadSceneAsync (sceneName);
			loaded = false;
			StopAllCoroutines ();
		}
	}


}
