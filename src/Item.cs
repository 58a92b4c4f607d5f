/*
 * Data and interface behaviour for one inventory entry. Awake puts the sprite into its Image and
 * blanks the count label, and Update keeps that label matched to count every frame. A click sent
 * to SelectMe passes the item to the scene's Inventory, as the player's item when onPlayer is set
 * and as a merchant's item otherwise. SetForPlayer and SetForMerchant set that flag, and Select
 * and Deselect show or hide the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {

	public GameObject pairedObj, invObj;

	public enum ItemLocation {
		inventory,
		merchant,
		cache
	}

	public enum ItemType
	{
		primary,
		bullets,
		spetial,
		head,
		body,
		artefact,
		consumable,
		stuff
	}
		
	public ItemLocation location;
	public int width = 1, height = 1, count, maxCount;
	public ItemType type = ItemType.stuff;
	public float cost, damage, accuracity, fireRate, clipSize, reloadTime;
	public float range, heal, water, eat, radiationHeal, healMultiplier,
	staminaMultiplier, radiationMultiplier, anomalyDefence, rarity, weight;
	public string itemNameRu = "Имя", itemNameEn = "Item", 
	descriptionRu = "Описание", descriptionEn = "Description";
	public Sprite image;
	public Image graphics;
	public Text countText;
	public GameObject dropPrefab;
	public GameObject uiSelectedBg;
	public bool onPlayer;


	void Awake(){
		graphics.sprite = image;
		countText.text = "";
	}

	void Update(){
		if (countText) {
			// A count of 3 shows "x3" and a count of zero shows nothing.
			if (count != 0)
				countText.text = "x" + count;
			else
				countText.text = "";
		}
	}

	public void SelectMe(){
		Inventory inv = FindObjectOfType<Inventory> ();

		if (onPlayer)
			inv.SelectItem (this);
		else
			inv.SelectItemForMerchant (this);
	}


	public void Select(){
		uiSelectedBg.SetActive (true);
	}


	public void Deselect(){
		uiSelectedBg.SetActive (false);
	}


	public void SetItemLocation(ItemLocation newLocation){
		this.location = newLocation;
	}

	public void SetForPlayer(){
		onPlayer = true;
	}

	public void SetForMerchant(){
		onPlayer = false;
	}

	public bool isOnPlayer(){
		return onPlayer;
	}

}
