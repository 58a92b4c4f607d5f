/*
 * Every 0.2 s sets two lights by camera distance against the LODSettings thresholds. With
 * thresholds 5.5 and 10, only light is on inside 5.5 units, both light and LODLight are on between
 * 5.5 and 10, and both are off beyond 10.
 */
using UnityEngine;
using System.Collections;

public class LightLOD : MonoBehaviour {

	public GameObject LODLight;
	public GameObject light;
	private Transform myTransform;
	private Transform cameraTransform;

	void Awake(){
		myTransform = gameObject.transform;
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

			if ((myTransform.position-cameraTransform.position).sqrMagnitude >= Mathf.Pow(LODSettings.lodDistances[0], 2)) {
				if(!light.activeSelf)
					light.SetActive(true);

				if(!LODLight.activeSelf)
					LODLight.SetActive(true);
			} else if(LODLight.activeSelf) {
				LODLight.SetActive(false);
			}

			// This test runs after the first one, so beyond the far threshold it turns off both
			// lights even if the first test just turned them on.
			if((myTransform.position-cameraTransform.position).sqrMagnitude <= Mathf.Pow(LODSettings.lodDistances[1], 2)){
				if(!light.activeSelf)
					light.SetActive(true);
			} else {
				if(light.activeSelf)
					light.SetActive(false);

				if(LODLight.activeSelf)
					LODLight.SetActive(false);
			}
			yield return new WaitForSeconds (.2f);
			
		}
	}

	void OnDisable(){
		StopAllCoroutines ();
	}

}
