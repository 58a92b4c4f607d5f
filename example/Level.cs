// Scene 3, the level: the player with the camera and weapons, the HUD, the input panel, pause, the
// inventory with its item cards, pickups and the merchant, the shooting targets, and the world's zones.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>
	/// InputManager's usableLayer below is the mask 1 &lt;&lt; 8 = 256 built from UsableLayer,
	/// where the pickups and the merchant sit; each Weapon's mask is 1 &lt;&lt; 9 = 512, the
	/// player's layer.
	/// </summary>
	public const int UsableLayer = 8, PlayerLayer = 9;
	/// <summary>
	/// Around measures from the world origin's x and z, which equal this point's, and takes its
	/// height from its own argument.
	/// </summary>
	public static readonly Vector3 Spawn = new Vector3(0, 1, 0);
	// The shooting targets' tags, each with its angle from ahead of the spawn point.
	public static readonly Dictionary<string, float> Targets = new Dictionary<string, float> { ["Enemy"] = 0, ["Concrete"] = 10, ["Wood"] = -10, ["Metal"] = 20, ["Dirt"] = -20, ["Untagged"] = 30 };

	/// <summary>
	/// Cards runs first because the player, inventory, library, pickups, merchant and World all
	/// look cards up by English name, and a name not in the dictionary throws KeyNotFoundException.
	/// Player must precede Inventory, which reads the player's components and its DropPoint child.
	/// </summary>
	static void Level()
	{
		Localisation();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		var canvas = new GameObject("Canvas", typeof(RectTransform));
		var hud = Ui("HUD", canvas);
		var inputPanel = Ui("InputPanel", canvas);
		var pausePanel = Ui("PausePanel", canvas);
		var inventoryPanel = Ui("InventoryPanel", canvas);
		var cards = Cards();

		new GameObject("MobileInput").AddComponent<MobileInput>();
		var input = new GameObject("InputManager").AddComponent<InputManager>();
		input.usableLayer = 1 << UsableLayer;
		input.mobileInp = inputPanel;
		// Each touch button is an Image and a TouchButton under the input panel, named with a
		// Button suffix such as FireButton; Touch returns the TouchButton.
		TouchButton Touch(string name) => Ui(name + "Button", inputPanel, typeof(Image), typeof(TouchButton)).GetComponent<TouchButton>();
		input.fireButton = Touch("Fire"); input.aimButton = Touch("Aim"); input.reloadButton = Touch("Reload");
		input.changeWeaponButton = Touch("ChangeWeapon"); input.crouchButton = Touch("Crouch"); input.runButton = Touch("Run");
		input.jumpButton = Touch("Jump"); input.inventoryButton = Touch("Inventory"); input.flashlightButton = Touch("Flashlight");
		input.pauseButton = Touch("Pause"); input.firstSlotButton = Touch("Slot1"); input.secondSlotButton = Touch("Slot2");
		input.thirdSlotButton = Touch("Slot3"); input.fourSlothButton = Touch("Slot4"); input.useButton = Touch("Use");
		input.useButtonObj = input.useButton.gameObject;
		Localised("UseButtonText", input.useButtonObj, 11);
		input.useButtonObj.SetActive(false);

		var pause = new GameObject("Pause").AddComponent<Pause>();
		pause.HUD = hud; pause.pause = pausePanel; pause.input = inputPanel;
		Button("Continue", pausePanel, pause.SetUnpaused, 5);
		Button("Menu", pausePanel, pause.Menu, 6);
		Button("Exit", pausePanel, pause.Exit, 2);

		var player = Player(hud, cards);
		var inventory = Inventory(hud, inventoryPanel, player);
		var library = new GameObject("ItemsLibrary").AddComponent<ItemsLibrary>();
		// The library holds the card prefabs in the dictionary's enumeration order.
		library.library = cards.Values.ToArray();
		// The grid starts with a detector card and screw cards: the level has no detector pickup, and a
		// screw pickup adds a bolt, not a card.
		foreach (var (name, count) in new[] { ("AD 'Vityaz'", 1), ("Screw", 3) })
		{
			// Each grid card is a new copy of the prefab under gridRoot, so count and SetForPlayer
			// change the copy, not the prefab that the other lookups share.
			var card = Object.Instantiate(cards[name], inventory.gridRoot.transform);
			card.count = count;
			card.SetForPlayer();
		}

		// Pickups on a circle within reach of the spawn point, and the merchant beside them.
		string[] around = { "AKM-74", "PM", "AKM Cartridge", "PM Cartridge", "Screw", "Medkit", "Vodka" };
		// Pickups stand 2 units out at height 1.6, at 30-degree steps from 90 to 270: i = 0 gives
		// Around(90, 2, 1.6) = (2, 1.6, 0) for AKM-74, i = 3 gives (0, 1.6, -2) behind, and i = 6
		// gives (-2, 1.6, 0). Each is a copy of the card's dropPrefab.
		for (int i = 0; i < around.Length; i++)
			Object.Instantiate(cards[around[i]].dropPrefab, Around(90 + 30 * i, 2, 1.6f), Quaternion.identity);
		// The merchant stands at 60 degrees and 2.5 units, about (2.17, 1, 1.25), as a solid 0.8
		// by 2 by 0.8 box on UsableLayer; ownedItems are the card prefabs' objects.
		var merchant = Box("Merchant", Around(60, 2.5f, 1), new Vector3(0.8f, 2, 0.8f), "Untagged", UsableLayer).AddComponent<MerchantNPC>();
		merchant.ownedItems = new[] { "Medkit", "Vodka", "AKM Cartridge", "PM Cartridge" }.Select(n => cards[n].gameObject).ToArray();

		// Shooting targets in front of the spawn point.
		foreach (var target in Targets)
			Box(target.Key + "Target", Around(target.Value, 10, 1.6f), new Vector3(1, 2, 1), target.Key);
		// The targets above sit 10 units out, each tagged with its key, so Metal at 20 degrees is
		// at about (3.42, 1.6, 9.40); the dummy sits 2 units out at 315 degrees, about (-1.41,
		// 1.6, 1.41), and unlike them carries a Rigidbody.
		var dummy = Box("EnemyDummy", Around(315, 2, 1.6f), new Vector3(0.6f, 0.6f, 0.6f), "Enemy");
		dummy.AddComponent<Rigidbody>();
		// Both zones are 4-unit trigger boxes, the damage area 15 units behind the spawn point and
		// the hide-gun zone 10 to its left, spanning z -17 to -13 and x -12 to -8, so neither
		// contains the spawn point.
		Box("DamageArea", new Vector3(0, 1, -15), new Vector3(4, 4, 4), trigger: true).AddComponent<DamageArea>();
		Box("HideGunZone", new Vector3(-10, 1, 0), new Vector3(4, 4, 4), trigger: true).AddComponent<HideGunInTrigger>();

		World(cards);
		Detail(hud);
		Fade(canvas);
		var save = new GameObject("SaveLoad").AddComponent<SaveLoad>();
		save.weather = new GameObject("Weather");
	}

	// A point at the given angle (degrees clockwise from ahead) and distance from the spawn point.
	public static Vector3 Around(float angle, float distance, float height) =>
		new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad) * distance, height, (float)Math.Cos(angle * Mathf.Deg2Rad) * distance);

	/// <summary>
	/// Creates a named object at a world position with one BoxCollider sized in local units; by
	/// default it is untagged, on layer 0 and solid, while trigger: true makes it a trigger volume.
	/// </summary>
	static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", int layer = 0, bool trigger = false)
	{
		var go = new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		go.transform.position = position;
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the local transform, and localPosition then
	/// offsets from the parent: (0, 0.6, 0) under the unrotated, unscaled player at spawn ends at
	/// (0, 1.6, 0). With no types the child has only its Transform.
	/// </summary>
	static GameObject Child(string name, GameObject parent, Vector3 localPosition, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject Prefab(string name, params Type[] types) => Engine.MakePrefab(new GameObject(name, types));

	// ---- The player, the camera and the weapons ----

	static GameObject Player(GameObject hud, Dictionary<string, Item> cards)
	{
		var player = new GameObject("Player", typeof(CharacterController), typeof(PlayerController), typeof(PlayerHealth), typeof(Flashlight));
		player.tag = "Player";
		player.layer = PlayerLayer;
		player.transform.position = Spawn;
		// 0.6 above the player's origin, so at height 1.6 at spawn, level with the pickups and the
		// targets.
		var camera = Child("MainCamera", player, new Vector3(0, 0.6f, 0), typeof(Camera), typeof(CameraShake), typeof(VignetteAndChromaticAberration));
		camera.tag = "MainCamera";
		var controller = player.GetComponent<PlayerController>();
		controller.cameraTransform = camera.transform;
		// Inventory finds this point by the name DropPoint, so renaming it makes that lookup
		// throw.
		Child("DropPoint", player, new Vector3(0, 0.6f, 1.5f));
		var light = Child("FlashlightLight", camera, Vector3.zero, typeof(Light));
		light.SetActive(false);
		player.GetComponent<Flashlight>().flashlight = light;

		var crosshair = Ui("Crosshair", hud, typeof(Image)).GetComponent<Image>();
		var hitMarker = Ui("HitMarker", hud, typeof(Image)).GetComponent<Image>();
		hitMarker.color = new Color(1, 1, 1, 0);
		var weaponImage = Ui("WeaponImage", hud, typeof(Image)).GetComponent<Image>();
		var bullets = Label("Bullets", hud);

		// The sway sits on a holder of its own, which no other script moves or turns.
		var sway = Child("Sway", camera, Vector3.zero, typeof(RotationDelay));
		// WeaponManager sits 0.2 below and 0.3 ahead of the sway holder, with a CameraShake of its
		// own; each gun gets that one as weaponShake and the camera's as cameraShake.
		var manager = Child("WeaponManager", sway, new Vector3(0, -0.2f, 0.3f), typeof(CameraShake)).AddComponent<WeaponManager>();
		manager.animDraw = "Draw";
		manager.soundDraw = new AudioClip("Draw", 0.5f);
		// One particle prefab per key, covering the target tags Concrete, Wood, Metal and Untagged
		// plus Ground and Blood; the guns and the knife both read this dictionary, so a missing
		// key throws.
		var particles = new[] { "Ground", "Blood", "Concrete", "Metal", "Wood", "Untagged" }.ToDictionary(n => n, n => Prefab(n + "Particle", typeof(ParticleSystem)).transform);
		// Each gun is an inactive child of the manager with a Weapon and an Animation, wired to
		// the shared HUD image, hit marker, crosshair and bullets label.
		Weapon Gun(string name, int clip, int reserve, float fireRate)
		{
			var go = Child(name, manager.gameObject, Vector3.zero, typeof(Weapon), typeof(Animation));
			var w = go.GetComponent<Weapon>();
			w.player = controller; w.crosshairObj = crosshair; w.hitMarker = hitMarker; w.weaponImg = weaponImage; w.bulletText = bullets;
			w.weaponSprite = new Sprite(name);
			w.weaponShake = manager.GetComponent<CameraShake>(); w.cameraShake = camera.GetComponent<CameraShake>();
			w.fireLight = Child("FireLight", go, Vector3.zero, typeof(Light)).GetComponent<Light>();
			w.fireLight.enabled = false;
			w.muzzle = Child("Muzzle", go, new Vector3(0, 0, 0.5f), typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			w.anim = go.GetComponent<Animation>();
			// The reload clip's length is whatever reloadTime the new Weapon holds at this point,
			// not the card's 1.7 or 1.2, since nothing here copies card values in.
			w.draw = new AnimationClip("Draw", 0.5f); w.reload = new AnimationClip("Reload", w.reloadTime); w.shoot = new[] { new AnimationClip("Shoot", 0.1f) };
			w.anim.clip = w.draw;
			// Adding each clip under its name lets Draw, Reload and Shoot be found by name; Draw
			// is also the default clip.
			foreach (var c in new[] { w.draw, w.reload, w.shoot[0] }) w.anim.AddClip(c, c.name);
			w.groundParticle = particles["Ground"]; w.bloodParticle = particles["Blood"]; w.concreteParticle = particles["Concrete"];
			w.metalParticle = particles["Metal"]; w.woodParticle = particles["Wood"]; w.untaggedParticle = particles["Untagged"];
			w.shootSound = new[] { new AudioClip(name + " shot", 0.3f) }; w.reloadSound = new AudioClip(name + " reload", 1);
			w.mask = 1 << PlayerLayer;
			w.runRotation = new Vector3(0, 40, 0);
			// The chained assignment fills the clip to capacity: the AK starts with 30 loaded and
			// 120 in reserve, the PM with 7 and 28.
			w.currentAmmo = w.maxAmmo = clip; w.ammoInInventory = reserve; w.fireRate = fireRate;
			go.SetActive(false);
			return w;
		}
		manager.ak = Gun("AK", 30, 120, 0.1f).gameObject;
		manager.pm = Gun("PM", 7, 28, 0.3f).gameObject;

		var knife = Child("Knife", manager.gameObject, Vector3.zero, typeof(AudioSource), typeof(Animation), typeof(WeaponMeele)).GetComponent<WeaponMeele>();
		knife.GetComponent<Animation>().clip = new AnimationClip("Draw", 0.5f);
		knife.animationClip = new AnimationClip("Swing", 0.5f);
		knife.GetComponent<Animation>().AddClip(knife.animationClip, "Swing");
		knife.emptyHit = new[] { new AudioClip("Knife swing", 0.3f) }; knife.hit = new[] { new AudioClip("Knife hit", 0.3f) };
		knife.weaponImage = weaponImage; knife.sprite = new Sprite("Knife"); knife.bullets = bullets;
		knife.bloodParticle = particles["Blood"].gameObject;
		// The knife is stored as knife, meele and curWeapon at once, and weaponType is set to
		// meele to match; unlike the guns, it is left active.
		manager.knife = manager.meele = manager.curWeapon = knife.gameObject;
		manager.weaponType = WeaponManager.CurrentWeapon.meele;

		var special = Child("Special", manager.gameObject, Vector3.zero, typeof(AudioSource), typeof(Animation));
		special.GetComponent<Animation>().clip = new AnimationClip("Draw", 0.5f);
		var bolt = Child("Bolt", special, Vector3.zero, typeof(ThrowBolt));
		// The bolt projectile prefab has a 0.1-unit box collider and a Rigidbody; Bolt, Detector
		// and their Special holder all start inactive.
		var projectile = Prefab("BoltProjectile", typeof(BoxCollider), typeof(Rigidbody));
		projectile.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		bolt.GetComponent<ThrowBolt>().boltPrefab = projectile;
		manager.bolt = bolt;
		manager.detector = Child("Detector", special, Vector3.zero);
		bolt.SetActive(false);
		manager.detector.SetActive(false);
		special.SetActive(false);

		// The manager gets the card prefabs' objects, not the copies in the grid, for the
		// cartridges, the two guns, the screw and the detector.
		manager.akBulletPrefab = cards["AKM Cartridge"].gameObject; manager.pmBulletPrefab = cards["PM Cartridge"].gameObject;
		manager.invAK = cards["AKM-74"].gameObject; manager.invPM = cards["PM"].gameObject;
		manager.invBolt = cards["Screw"].gameObject; manager.invDetector = cards["AD 'Vityaz'"].gameObject;

		// The died screen is a UI object under the player, not the canvas, with a localised title
		// and four DiedScreen buttons; it starts inactive and PlayerHealth holds it.
		var died = Ui("DiedScreen", player, typeof(DiedScreen));
		var diedScreen = died.GetComponent<DiedScreen>();
		Localised("DiedTitle", died, 7);
		Button("Menu", died, diedScreen.Menu, 6);
		Button("Exit", died, diedScreen.Exit, 2);
		Button("LoadFromSave", died, diedScreen.LoadFromSave, 8);
		Button("NewGame", died, diedScreen.NewGame, 9);
		died.SetActive(false);
		player.GetComponent<PlayerHealth>().diedScreen = died;
		return player;
	}

	// ---- The inventory ----

	static Inventory Inventory(GameObject hud, GameObject panel, GameObject player)
	{
		var inventory = new GameObject("Inventory").AddComponent<Inventory>();
		inventory.hud = hud;
		inventory.inventory = panel;
		inventory.playerHealth = player.GetComponent<PlayerHealth>();
		// The true argument includes inactive children; index 0 throws IndexOutOfRangeException if
		// the player has no WeaponManager.
		inventory.weaponManager = player.GetComponentsInChildren<WeaponManager>(true)[0];
		// First throws InvalidOperationException if no transform under the player is named
		// DropPoint.
		inventory.dropSpawnPoint = player.GetComponentsInChildren<Transform>(true).First(t => t.name == "DropPoint");
		inventory.gridRoot = Ui("Grid", panel);
		GameObject Slot(string name) => Ui(name, panel);
		inventory.primaryWeaponSlot = Slot("PrimarySlot"); inventory.secondaryWeaponSlot = Slot("SecondarySlot");
		inventory.meeleWeaponSlot = Slot("MeleeSlot"); inventory.firstSpetialSlot = Slot("SpecialSlot1"); inventory.secondSpetialSlot = Slot("SpecialSlot2");
		inventory.headSlot = Slot("HeadSlot"); inventory.bodySlot = Slot("BodySlot");
		inventory.firstArtefactSlot = Slot("ArtefactSlot1"); inventory.secondArtefactSlot = Slot("ArtefactSlot2"); inventory.thirdArtefactSlot = Slot("ArtefactSlot3");
		inventory.fourArtefactSlot = Slot("ArtefactSlot4"); inventory.fiveArtefactSlot = Slot("ArtefactSlot5");

		inventory.stats = Ui("Stats", panel);
		Image Bar(string name) { var bar = Ui(name, inventory.stats, typeof(Image)).GetComponent<Image>(); bar.type = Image.Type.Filled; return bar; }
		inventory.foodValue = Bar("Food"); inventory.waterValue = Bar("Water"); inventory.healthValue = Bar("Health"); inventory.radiationValue = Bar("Radiation");
		inventory.moneyText = Label("Money", inventory.stats);
		inventory.weightText = Label("Weight", inventory.stats);

		inventory.description = Ui("Description", panel);
		inventory.itemIcon = Ui("ItemIcon", inventory.description, typeof(Image)).GetComponent<Image>();
		inventory.itemTitle = Label("ItemTitle", inventory.description);
		inventory.itemDescription = Label("ItemDescription", inventory.description);
		inventory.description.SetActive(false);

		inventory.contextMenu = Ui("ContextMenu", panel);
		inventory.contextUseButton = Button("Use", inventory.contextMenu, inventory.UseItem, 11);
		inventory.contextDropButton = Button("Drop", inventory.contextMenu, inventory.DropItem, 12);
		inventory.contextBuyButton = Button("BuySell", inventory.contextMenu, inventory.BuySellItem, 13);

		inventory.merchantPanel = Ui("MerchantPanel", panel);
		inventory.merchantGridRoot = Ui("MerchantGrid", inventory.merchantPanel);
		// The merchant panel and the whole inventory panel both start hidden.
		inventory.merchantPanel.SetActive(false);
		Button("Close", panel, inventory.CloseInventory, 10);
		panel.SetActive(false);
		return inventory;
	}

	// The item cards, as prefabs named by itemNameEn, each with a pickup prefab to drop.
	static Dictionary<string, Item> Cards()
	{
		var cards = new Dictionary<string, Item>();
		// Builds one card as a UI object with an icon, a count label and a hidden selection
		// background, whose Button calls SelectMe, and passes it to Engine.MakePrefab. Its
		// dropPrefab is a pickup prefab on UsableLayer with a 0.4-unit box and a PickUpItem
		// pointing at the card.
		Item Card(string en, string ru, Item.ItemType type, float cost, float weight, int maxCount, int width = 1, int height = 1)
		{
			var go = new GameObject(en, typeof(RectTransform));
			var item = go.AddComponent<Item>();
			item.itemNameEn = en; item.itemNameRu = ru; item.type = type; item.cost = cost; item.weight = weight; item.maxCount = maxCount;
			item.width = width; item.height = height;
			item.descriptionEn = en + "."; item.descriptionRu = ru + ".";
			item.image = new Sprite(en);
			item.graphics = Ui("Icon", go, typeof(Image)).GetComponent<Image>();
			item.countText = Label(en + " count", go);
			item.uiSelectedBg = Ui("Selected", go, typeof(Image));
			item.uiSelectedBg.SetActive(false);
			item.invObj = go;
			go.AddComponent<Button>().onClick.AddListener(item.SelectMe);
			Engine.MakePrefab(go);
			var pickup = Prefab(en + " pickup", typeof(BoxCollider), typeof(PickUpItem));
			pickup.layer = UsableLayer;
			pickup.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			pickup.GetComponent<PickUpItem>().item = go;
			item.dropPrefab = pickup;
			// Stores the card under its English name and returns it; a repeated name would replace
			// the earlier entry.
			return cards[en] = item;
		}
		// Only the gun cards get damage, range, accuracity, clipSize, reloadTime and fireRate; the
		// AKM-74 is 4 wide and 2 high, the PM 2 by 1, and both are of type primary.
		var ak = Card("AKM-74", "АКМ-74", Item.ItemType.primary, 12000, 3.6f, 1, 4, 2);
		ak.damage = 60; ak.range = 100; ak.accuracity = 0.2f; ak.clipSize = 30; ak.reloadTime = 1.7f; ak.fireRate = 10;
		var pm = Card("PM", "ПМ", Item.ItemType.primary, 3000, 0.73f, 1, 2, 1);
		pm.damage = 35; pm.range = 50; pm.accuracity = 0.4f; pm.clipSize = 7; pm.reloadTime = 1.2f; pm.fireRate = 3;
		Card("AKM Cartridge", "Патроны АКМ", Item.ItemType.bullets, 300, 0.5f, 10);
		Card("PM Cartridge", "Патроны ПМ", Item.ItemType.bullets, 100, 0.2f, 10);
		Card("Screw", "Болт", Item.ItemType.spetial, 10, 0.1f, 0);
		Card("AD 'Vityaz'", "Детектор «Витязь»", Item.ItemType.spetial, 5000, 0.5f, 1);
		Card("Medkit", "Аптечка", Item.ItemType.consumable, 500, 0.3f, 5).heal = 50;
		var vodka = Card("Vodka", "Водка", Item.ItemType.consumable, 50, 0.5f, 0);
		vodka.water = 5; vodka.radiationHeal = 2;
		return cards;
	}
}
