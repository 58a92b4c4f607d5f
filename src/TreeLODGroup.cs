/*
 * Every 0.2 s, also in edit mode, turns all children on while this object's mesh bounds are in the
 * main camera's view and within showedDistance, and turns them all off otherwise. Only the first
 * child's state is read, and the loop switches all children only when that state differs from the
 * wanted one.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class TreeLODGroup : MonoBehaviour {

	public float distance = 5.6f;
	public float showedDistance = 10f;
	private Transform myTransform;
	private Transform cameraTransform;
	private MeshRenderer mesh;
	private RaycastHit hit;

	void Awake(){
		myTransform = transform;
		if (Camera.main)
			cameraTransform = Camera.main.transform;
		mesh = gameObject.GetComponent<MeshRenderer>();
	}

	public bool checkVisible(){
		if (!cameraTransform) {
			cameraTransform = Camera.main.transform;
		}

		var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, mesh.bounds)) {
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

			if (checkVisible ()) {
				// With showedDistance 10, children in view at 9 units show and at 11 units hide.
				if ((myTransform.position - cameraTransform.position).sqrMagnitude <= Mathf.Pow (showedDistance, 2)) {
					if(!myTransform.GetChild(0).gameObject.activeSelf){
						for (int i = 0; i < myTransform.childCount; i++) {
							myTransform.GetChild(i).gameObject.SetActive(true);
						}
					}
				} else if(myTransform.GetChild(0).gameObject.activeSelf){
					for (int i = 0; i < myTransform.childCount; i++) {
						myTransform.GetChild(i).gameObject.SetActive(false);
					}
				}
			} else if(myTransform.GetChild(0).gameObject.activeSelf){
				for (int i = 0; i < myTransform.childCount; i++) {
					myTransform.GetChild(i).gameObject.SetActive(false);
				}
			}

			yield return new WaitForSeconds (.2f);
			
		}
	}
}
