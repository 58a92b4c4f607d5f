/*
 * Every 0.2 s, also in edit mode, shows the first child only while its mesh bounds are inside the
 * main camera's view frustum and it is within the far LODSettings distance, and hides it
 * otherwise. The loop waits while there is no main camera.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Occlusion : MonoBehaviour {
	
	private Transform childTransform;
	private Transform cameraTransform;
	private GameObject childObject;
	private RaycastHit hit;
	private Bounds bounds;

	void Awake(){
		childTransform = transform.GetChild (0);
		childObject = childTransform.gameObject;
		if (Camera.main)
			cameraTransform = Camera.main.transform;
	}

	public bool checkVisible(){
		if (!cameraTransform) {
			cameraTransform = Camera.main.transform;
		}

		// A hidden child's renderer has empty bounds, so the test keeps the last bounds it had while
		// shown.
		if (childObject.activeSelf)
			bounds = childObject.GetComponent<MeshRenderer>().bounds;
		var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, bounds)) {
			return true;
		}

		return false;
	}

	void Start(){
		StartCoroutine ("LODLoad");
	}

	void OnEnable(){
		StartCoroutine ("LODLoad");
	}

	void OnDisable(){
		StopAllCoroutines ();
	}

	IEnumerator LODLoad(){
		while(true){

			while (!Camera.main) {
				yield return new WaitForSeconds (.2f);
			}

			if (checkVisible()) {
				// With a far threshold of 10, a child in view 12 units away is hidden and one 8
				// units away is shown.
				if((childTransform.position-cameraTransform.position).sqrMagnitude <= Mathf.Pow(LODSettings.lodDistances[1], 2)){
					if(childObject.activeSelf == false)
						childObject.SetActive(true);
				} else {
					childObject.SetActive(false);
				}
			} else if (childObject.activeSelf ==  true) {
				childObject.SetActive(false);
			}

			yield return new WaitForSeconds (.2f);
			
		}

	}

}
