/*
 * Each frame casts a 3-unit ray through the centre of the screen. If the ray hits this object's
 * collider while use is pressed, the merchant's items are passed to Inventory.
 */
using UnityEngine;

public class MerchantNPC : MonoBehaviour {

	public GameObject[] ownedItems;
	private Inventory inventory;

	void Start () {
		 inventory = FindObjectOfType<Inventory>();
	}
		
	// Update is called once per frame
	void Update () {
		RaycastHit[] hits;
		hits = Physics.RaycastAll(
			Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5F, Screen.height * 0.5F, 0)),
			3f, InputManager.layerMask);
		
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider == gameObject.GetComponent<Collider>() && InputManager.use)
			{
				inventory.SetMerchant(ownedItems);
				break;
			}
		}
	}


}
