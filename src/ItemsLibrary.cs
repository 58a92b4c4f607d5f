/*
 * Finds a template Item by its English name and returns the first match, or null if none matches.
 */
using UnityEngine;

public class ItemsLibrary : MonoBehaviour {

	public Item[] library;


	public Item GetItem(string name){
		foreach (Item item in library) {
			if (item.itemNameEn == name)
				return item;
		}
		return null;
	}
}
