/*
 * Switches this object's own MeshRenderer rather than a child. Every 0.2 s, also in edit mode, the
 * renderer is enabled only while its bounds are inside the main camera's frustum and within the
 * far LODSettings distance. The object and its other components stay active throughout.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class OcclusionForStatic : MonoBehaviour {
	
	private Transform myTransform;
	private Transform cameraTransform;
	private MeshRenderer myMeshRenderer;
	private RaycastHit hit;

	void Awake(){
		myTransform = transform;
		myMeshRenderer = myTransform.gameObject.GetComponent<MeshRenderer>();
		if (Camera.main)
			cameraTransform = Camera.main.transform;
	}

	public bool checkVisible(){
		if (!cameraTransform) {
			cameraTransform = Camera.main.transform;
		}

		var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, myMeshRenderer.bounds)) {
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
				if((myTransform.position-cameraTransform.position).sqrMagnitude <= Mathf.Pow(LODSettings.lodDistances[1], 2)){
					if(myMeshRenderer.enabled == false)
						myMeshRenderer.enabled = true;
				} else if (myMeshRenderer.enabled == true) {
					myMeshRenderer.enabled = false;
				}
			} else if (myMeshRenderer.enabled == true) {
				myMeshRenderer.enabled = false;
			}
			
			yield return new WaitForSeconds (.2f);
			
		}
		
	}
	
}
