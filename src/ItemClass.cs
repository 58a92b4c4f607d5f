/*
 * Plain data for a grid item: its name, texture and size in cells, and drawn, which MyInventory
 * uses to paint the item once per GUI pass.
 */
using UnityEngine;

public class ItemClass : MonoBehaviour {

	public string itemName;
	public Texture itemTexture;
	public int width, height;
	
	public bool drawn;
}
