/*
 * When the Player-tagged collider enters, swaps the ambient manager's normal clip set for the
 * forest or underground set chosen by type.
 */
using UnityEngine;

public class ChangeAmbientTrigger : MonoBehaviour {

	public AMType type; //тип звуковой среды

	AmbientManager am;

	void Awake ()
	{
		am = FindObjectOfType<AmbientManager>();
	}

	void OnTriggerEnter(Collider other){

		if (other.tag == "Player") {

			if (type == AMType.forest) {

				am.SetAmbientForNormal(am.forestAmbient);

			}

			
			if (type == AMType.underground) {

				am.SetAmbientForNormal(am.darkUnderground);
				
			}

		}

	}



	public enum AMType
	{
		forest, underground
	}
}
