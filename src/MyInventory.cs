/*
 * A 10 by 10 grid test drawn with the immediate-mode GUI, where each cell of a flat array holds
 * the GameObject that covers it. The on-screen fields and button create an ItemClass object of the
 * typed size and pass it to AddItemToInventory. That method looks for a top-left cell where the
 * whole rectangle is free and writes the object into every covered cell. OnGUI draws empty cells
 * with the default texture and draws each item once, sized by its cells.
 */
using UnityEngine;

public class MyInventory : MonoBehaviour {
	
	public Texture item, defaultTexture;
	private GameObject[] myInventory;
	private int gridWidth=10, gridHeight=10;
	private string txtWidth=string.Empty, txtHeight=string.Empty;
	
	void Start(){
		// Column i, row j maps to index i + gridHeight * j, so column 3 of row 2 is 23.
		myInventory = new GameObject[gridWidth*gridHeight];
	}
	
	/// <summary>
	/// Returns the top-left index it chose, or -1 when the object has no ItemClass or no free
	/// rectangle is found.
	/// </summary>
	public int AddItemToInventory(GameObject item){
		int slot = -1;
		if(item.GetComponent<ItemClass>()!=null){
			ItemClass itemType = item.GetComponent<ItemClass>();
			// This counts all free cells, not contiguous ones, so passing it does not guarantee
			// the item fits. Each place is then checked cell by cell, from a fresh count.
			if (SlotsRemaining () >= itemType.height * itemType.width) {
				bool foundSlot = false;
				bool firstFound = true;
				int itemsFound = 0;
				for (int i=0; i<gridWidth-(itemType.width-1); i++) {
					for (int j=0; j<gridHeight-(itemType.height-1); j++) {
						// For each free start cell, counts the free cells of the width by height
						// block that begins there. A full count fixes the slot, and otherwise the
						// counters reset for the next start cell.
						if (myInventory [i+(gridHeight*j)] == null && foundSlot == false) {
							int totalItemSlots = (itemType.height * itemType.width);
							for (int itemX=0; itemX<itemType.width; itemX++) {
								if (myInventory [i+(gridHeight*j)+itemX] == null && foundSlot == false) {
									for (int itemY=0; itemY<itemType.height; itemY++) {
										if (myInventory [i+(gridHeight*(j+itemY))+itemX] == null) {
											if (firstFound) {
												firstFound = false;
												slot=i+(gridWidth*j);
											}
											itemsFound +=1;
											if (itemsFound == totalItemSlots) {
												foundSlot = true;
												break;
											}
										}
									}
								}
							}
							if (itemsFound >= totalItemSlots) {
								foundSlot = true;
								break;
							} else {
								slot = -1;
								firstFound = true;
								itemsFound = 0;
							}
						}
					}
				}
			}
			// An empty grid places at cell 0 whatever fits in it.
			if (SlotsRemaining () == myInventory.Length && itemType.width <= gridWidth && itemType.height <= gridHeight) {
				slot = 0;
			}
			if (slot > -1) {
				for (int itemX=0; itemX<itemType.width; itemX++) {
					for (int itemY=0; itemY<itemType.height; itemY++) {
						// Every covered cell points to the same object, so a 2 by 3 item at slot 0
						// fills cells 0, 1, 10, 11, 20 and 21.
						myInventory [slot + itemX + (gridHeight * itemY)] = item;
					}
				}
			}
		}
		return slot;
	}
	
	void OnGUI(){
		GUI.Label (new Rect (5, 5, 90, 20), "Height: ");
		txtHeight = GUI.TextField (new Rect (55, 5, 90, 20), txtHeight);
		GUI.Label (new Rect (5, 25, 90, 20), "Width: ");
		txtWidth = GUI.TextField (new Rect (55, 25, 90, 20), txtWidth);
		if (GUI.Button (new Rect (5, 55, 100, 30), "Add an Item")) {
			GameObject newItem = new GameObject("New Item");
			newItem.AddComponent<ItemClass>();
			ItemClass tempItem = newItem.GetComponent<ItemClass>();
			// int.Parse throws on text that is not a whole number, so both fields need numbers
			// before the button is pressed.
			tempItem.width=int.Parse(txtWidth);
			tempItem.height=int.Parse(txtHeight);
			AddItemToInventory(newItem);
		}
		if (GUI.Button (new Rect (105, 55, 50, 30), "Clear")) {
			// Clear drops only the grid references, and the created GameObjects stay in the scene.
			myInventory = new GameObject[gridWidth*gridHeight];
		}
		
		// The flags are reset on each GUI pass so the scan below draws every item once, at the
		// first cell it meets. Since columns are the outer loop, that cell is the item's top-left.
		for (int i=0; i<myInventory.Length; i++) {
			if(myInventory[i]!=null){
				myInventory[i].GetComponent<ItemClass>().drawn=false;
			}
		}
		
		for (int i=0; i<gridWidth; i++) {
			for (int j=0; j<gridHeight; j++) {
				if(myInventory[i+(gridHeight*j)]==null){
					GUI.DrawTexture(new Rect(20+(i*30),100+(j*30),30,30),defaultTexture);
				} else {
					ItemClass tempItem = myInventory[i+(gridHeight*j)].GetComponent<ItemClass>();
					if(!tempItem.drawn){
						int width = tempItem.width;
						int height = tempItem.height;
						GUI.DrawTexture(new Rect(20+(i*30),100+(j*30),30*width,30*height),item);
						tempItem.drawn = true;
					}
				}
			}
		}
		
	}
	
	public int SlotsRemaining(){
		int openSlots = 0;
		for (int i=0; i<myInventory.Length; i++) {
			if(myInventory[i]==null){
				openSlots+=1;
			}
		}
		return openSlots;
	}
}
