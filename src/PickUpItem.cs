/*
 * When the ray from the centre of the screen hits this pickup within 3 units while use is pressed
 * and the inventory holds fewer than 60 items, adds item to Inventory and destroys this object.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour {
	
	public GameObject item; 
	private Inventory myInventory;
	private Transform myTransform;
	private Transform playerTransform;
	
	private float distance;
	
	void Start () {
		myInventory = FindObjectOfType<Inventory>();
	}
	
	void Update () {
		RaycastHit[] hits;
		hits = Physics.RaycastAll(
			Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5F, Screen.height * 0.5F, 0)),
			3f, InputManager.layerMask);

		foreach (RaycastHit hit in hits)
		{
			if (hit.collider == gameObject.GetComponent<Collider>() && InputManager.use && Inventory.itemsCount < 60)
			{
				myInventory.AddItem(item);
				Destroy(gameObject);
				break;
			}
		}
	}
}
