/*
 * Every 0.2 s, also in edit mode, switches a tree between three forms by camera distance: its own
 * mesh with its collider, the first child, and the second child. With distance 5.6 and
 * showedDistance 10, the mesh, collider and first child show up to 5.6 units. Between the two
 * distances only the second child shows. From 10 units on, or when the mesh bounds are out of
 * view, everything is off.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class TreeLOD : MonoBehaviour {

	public float distance = 5.6f;
	public float showedDistance = 10f;
	private MeshCollider meshCollider;
	private MeshRenderer meshRenderer;
	private Transform myTransform;
	private Transform cameraTransform;
	private GameObject[] objects;
	private RaycastHit hit;

	void Awake(){
		myTransform = gameObject.transform;
		// Children are stored once, in Awake, so a child added later is not switched.
		objects = new GameObject[myTransform.childCount];
		for (int i = 0; i <= transform.childCount - 1; i++) {
			objects [i] = transform.GetChild (i).gameObject;
		}
		meshCollider = myTransform.GetComponent<MeshCollider> ();
		meshRenderer = myTransform.GetComponent<MeshRenderer> ();
		if (Camera.main)
			cameraTransform = Camera.main.transform;
	}

	public bool checkVisible(){
		var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, meshRenderer.bounds)) {
			return true;
		}

		return false;
	}

	void Start(){
		StartCoroutine ("TreesLoad");
	}

	void OnEnable(){
		StartCoroutine ("TreesLoad");
	}

	void OnDisable(){
		StopAllCoroutines ();
	}

	IEnumerator TreesLoad(){
		while(true){

			if (!cameraTransform && Camera.main) {
				cameraTransform = Camera.main.transform;
			}

			// Nothing runs without a camera or with fewer than two children, because the branches
			// read children 0 and 1.
			if (cameraTransform && objects.Length >= 2) {
				if (checkVisible ()) {
					if ((myTransform.position - cameraTransform.position).sqrMagnitude >= Mathf.Pow (showedDistance, 2)) {
						meshRenderer.enabled = false;
						meshCollider.enabled = false;
						// If either child is active, every child is switched off.
						if (objects [0].activeSelf || objects [1].activeSelf) {
							for (int i = 0; i <= objects.Length - 1; i++) {
								objects [i].SetActive (false);
							}
						}
					} else if ((myTransform.position - cameraTransform.position).sqrMagnitude <= Mathf.Pow (distance, 2)) {
						if (!meshRenderer.enabled) {
							meshRenderer.enabled = true;
							// The collider follows the renderer, so the tree is solid only in its
							// near form.
							meshCollider.enabled = true;
						}
						if (!objects [0].activeSelf) {
							objects [0].SetActive (true);
						}
						if (objects [1].activeSelf) {
							objects [1].SetActive (false);
						}
					} else {
						if (meshRenderer.enabled) {
							meshRenderer.enabled = false;
							meshCollider.enabled = false;
						}
						if (objects [0].activeSelf) {
							objects [0].SetActive (false);
						}
						if (!objects [1].activeSelf) {
							objects [1].SetActive (true);
						}
					}
				} else {
					if (meshRenderer.enabled) {
						meshRenderer.enabled = false;
						meshCollider.enabled = false;
					}
					if (objects [0].activeSelf || objects [1].activeSelf) {
						for (int i = 0; i <= objects.Length - 1; i++) {
							objects [i].SetActive (false);
						}
					}
				}
			}
			yield return new WaitForSeconds(.2f);

		}
	}

}
