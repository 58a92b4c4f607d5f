/*
 * Runs the same show-and-hide loop for the first child, but the frustum test uses this object's
 * own collider bounds. The test therefore still has real bounds while the child is hidden. Every
 * 0.2 s the child is active only while the collider is in view and within the far LODSettings
 * distance.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class OcclusionForCollider : MonoBehaviour {
	
	private Transform myTransform;
	private Transform cameraTransform;
	private GameObject childObject;
	private RaycastHit hit;

	void Awake(){
		myTransform = transform;
		childObject = myTransform.GetChild (0).gameObject;
		if (Camera.main)
			cameraTransform = Camera.main.transform;
	}

	public bool checkVisible(){
		if (!cameraTransform) {
			cameraTransform = Camera.main.transform;
		}

		var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, myTransform.GetComponent<Collider>().bounds)) {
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
		
			// No test runs until a main camera exists, because checkVisible reads Camera.main.
			while (!Camera.main) {
				yield return new WaitForSeconds (.2f);
			}

			if (checkVisible()) {
				if((myTransform.position-cameraTransform.position).sqrMagnitude <= Mathf.Pow(LODSettings.lodDistances[1], 2)){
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
