/*
 * Hides the weapon manager's gun while the Player-tagged collider is inside this trigger and
 * unhides it on exit.
 */
using UnityEngine;

public class HideGunInTrigger : MonoBehaviour {

	WeaponManager wm;

	void Awake ()
	{
		wm = FindObjectOfType<WeaponManager>();
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Player")
		{
			wm.Hide();
		}
		
	}

	void OnTriggerExit(Collider other)
	{

		if (other.tag == "Player")
		{
			wm.Unhide();
		}

	}
}
