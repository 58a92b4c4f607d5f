/*
 * Checks the level's inventory panel, pickups, stacking, weapon slots, ammo packs and merchant
 * trading by reading cards straight from the grid roots. Cards are matched by their English name
 * whatever the UI language is. Facing a heading with Face or PickUp picks which pickup or the
 * merchant is in front of the player: 60 is the merchant, 240 the medkit and 270 the vodka, as the
 * asserts show. Most facts start from the same level, whose starting grid already holds the AD
 * 'Vityaz' and Screw cards, so counts below include those.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The inventory, pickups and trading in the level.
public class InventoryTests : TestBase
{
	static Inventory Inv => Find<Inventory>();
	static WeaponManager Weapons => Find<WeaponManager>();

	/// <summary>
	/// Includes inactive cards. Any grid name other than "Grid" reads the merchant's grid.
	/// </summary>
	static Item[] Cards(string grid, string name) =>
		(grid == "Grid" ? Inv.gridRoot : Inv.merchantGridRoot).GetComponentsInChildren<Item>(true).Where(i => i.itemNameEn == name).ToArray();

	// The pickups within reach of the spawn point.
	static string[] Near() => Object.FindObjectsOfType<PickUpItem>().Where(p => (p.transform.position - Scenes.Spawn).magnitude < 3).Select(p => p.name).ToArray();

	/// <summary>
	/// Fails unless exactly one stack of that name is in the player's grid.
	/// </summary>
	static Item Card(string name) => Cards("Grid", name).Single();

	[Fact]
	public void PanelOpensWithWeightMoneyAndBarsAndCloseClearsTheMerchant()
	{
		Start("3");
		var health = Find<PlayerHealth>();
		// These values drive the bar fills checked below: Food 0.25, Water 1, Health 0.5 and
		// Radiation 0.2.
		health.health = 50; health.hungry = 150; health.radiation = 1;
		Do("press Inventory");
		Assert.False(Inv.hud.activeSelf);
		Assert.Equal("Weight: 0.80 kg (max. 100 kg)", Text("Weight"));
		Assert.Equal("1000 RUB", Text("Money"));
		Assert.Equal(new[] { 0.25f, 1, 0.5f, 0.2f }, new[] { "Food", "Water", "Health", "Radiation" }.Select(n => Obj(n).GetComponent<Image>().fillAmount));
		Do("click Close");
		Assert.True(Inv.hud.activeSelf && !Inv.inventory.activeSelf);

		// Facing 60 and pressing Use opens the merchant, whose grid fills with 4 cards; closing
		// must destroy them all.
		Face(60);
		Do("press Use");
		Assert.True(Inventory.showInventory && Inv.merchantPanel.activeSelf);
		Assert.Equal(4, Inv.merchantGridRoot.transform.childCount);
		Do("click Close");
		Assert.Equal(0, Inv.merchantGridRoot.transform.childCount);
		Assert.False(Inv.inventory.activeSelf || Inv.merchantPanel.activeSelf);
	}

	[Fact]
	public void LookingAtAPickupShowsUseAndUseTakesIt()
	{
		Start("3");
		Face(240);
		Do("wait 0");
		Assert.Equal("Use", Text("UseButtonText"));
		Do("press Use");
		Assert.Equal(1, Card("Medkit").count);
		Assert.DoesNotContain("Medkit pickup(Clone)", Near());
		Face(270);
		Assert.Contains("Vodka pickup(Clone)", Near());
		Face(0);
		Assert.Null(Obj("UseButton"));
	}

	[Fact]
	public void CardsStackOneUnitToOneStackUpToMaxCount()
	{
		Start("3");
		var medkit = Find<ItemsLibrary>().GetItem("Medkit");
		// Medkits stack to five, so six make stacks of 5 and 1. After the first stack is cut to 4,
		// the next medkit refills that stack rather than the last one.
		for (int i = 0; i < 6; i++) Inv.AddItem(medkit.gameObject);
		var stacks = Cards("Grid", "Medkit");
		Assert.Equal(new[] { 5, 1 }, stacks.Select(s => s.count));
		stacks[0].count = 4;
		Inv.AddItem(medkit.gameObject);
		Assert.Equal(new[] { 5, 1 }, stacks.Select(s => s.count));

		var vodka = Find<ItemsLibrary>().GetItem("Vodka").gameObject;
		// Twelve vodkas must still fit in one stack.
		for (int i = 0; i < 12; i++) Inv.AddItem(vodka);
		Assert.Equal(12, Card("Vodka").count);
	}

	[Fact]
	public void PickupIsRefusedAtSixtyCards()
	{
		Start("3");
		// 57 PM cards on top of the two starting cards leave room for one more. The medkit goes
		// in, the vodka stays on the ground, and the count ends at 60.
		for (int i = 0; i < 57; i++) Inv.AddItem(Weapons.invPM);
		PickUp(240);
		Assert.DoesNotContain("Medkit pickup(Clone)", Near());
		PickUp(270);
		Assert.Contains("Vodka pickup(Clone)", Near());
		Assert.Equal(60, Inventory.itemsCount);
	}

	[Fact]
	public void CartridgePackEndsInExactlyOnePlace()
	{
		Start("3");
		var ak = Weapons.ak.GetComponent<Weapon>();
		var pm = Weapons.pm.GetComponent<Weapon>();
		var akPack = Weapons.akBulletPrefab;
		var pmPack = Weapons.pmBulletPrefab;
		// With no gun equipped, a pack becomes a grid card.
		Inv.AddItem(akPack);
		Assert.Equal(1, Card("AKM Cartridge").count);

		PickUp(90); PickUp(120);
		Equip("AKM-74"); Equip("PM");
		Assert.Equal((Weapons.ak, Weapons.pm), (Weapons.primaryWeapon, Weapons.secondaryWeapon));
		// Once the guns are equipped, packs load straight into them: 21 + 7 gives 28 for the PM
		// and 90 + 30 gives 120 for the AKM-74. At 120 the next AKM pack becomes a second card
		// instead, and no PM pack ever shows in the grid.
		pm.ammoInInventory = 21;
		Inv.AddItem(pmPack);
		Assert.Equal(28, pm.ammoInInventory);
		ak.ammoInInventory = 90;
		Inv.AddItem(akPack);
		Assert.Equal((120, 1), (ak.ammoInInventory, Card("AKM Cartridge").count));
		Inv.AddItem(akPack);
		Assert.Equal((120, 2), (ak.ammoInInventory, Card("AKM Cartridge").count));
		Assert.Empty(Cards("Grid", "PM Cartridge"));
	}

	[Fact]
	public void ScrewSetsUpTheBoltFirst()
	{
		Start("3");
		// The pickup at 210 gives one bolt and makes the special slot current; a Screw card added
		// afterwards raises the bolts to 2.
		PickUp(210);
		var bolt = Weapons.bolt.GetComponent<ThrowBolt>();
		Assert.Equal(1, bolt.bolts);
		Assert.Equal(Weapons.spetial, Weapons.curWeapon);
		Assert.True(Weapons.bolt.activeInHierarchy);
		Inv.AddItem(Find<ItemsLibrary>().GetItem("Screw").gameObject);
		Assert.Equal(2, bolt.bolts);
	}

	[Fact]
	public void SelectingACardShowsItsMenuAndDescription()
	{
		Start("3");
		PickUp(90);
		// Language 0 gives the Russian texts. The 8400 sale price is what selling the AKM-74 adds
		// in the trading fact.
		Settings.language = 0;
		Do("press Inventory", "click Grid/AKM-74");
		Assert.True(Inv.contextMenu.activeSelf && Inv.description.activeSelf && !Inv.stats.activeSelf);
		Assert.Equal((true, true, false), (Inv.contextUseButton.interactable, Inv.contextDropButton.interactable, Inv.contextBuyButton.interactable));
		Assert.Equal("АКМ-74", Text("ItemTitle"));
		Assert.Contains("Цена продажи: 8400RUB", Text("ItemDescription"));
		Assert.Contains("Урон: 60HP", Text("ItemDescription"));
		Settings.language = 1;
		Do("click Close");
		Face(60);
		// With the merchant open, the player's own card can be sold; the merchant's card can only
		// be bought, and its description has no damage line.
		Do("press Use", "click Grid/AKM-74");
		Assert.True(Inv.contextBuyButton.interactable);
		Do("click MerchantGrid/Medkit");
		Assert.Equal((false, false, true), (Inv.contextUseButton.interactable, Inv.contextDropButton.interactable, Inv.contextBuyButton.interactable));
		Assert.Contains("Heal: 50% HP", Text("ItemDescription"));
		Assert.DoesNotContain("Damage", Text("ItemDescription"));
	}

	[Fact]
	public void UsingCardsAppliesThem()
	{
		Start("3");
		var health = Find<PlayerHealth>();
		var library = Find<ItemsLibrary>();
		// Expected after use: the medkit takes health from 20 to 70, the vodka raises water from 0
		// to 300 and lowers radiation from 3 to 2, and a screw moves one of the three screws into
		// the bolt.
		health.health = 20; health.water = 0; health.radiation = 3;
		foreach (var name in new[] { "Medkit", "Medkit", "Vodka" }) Inv.AddItem(library.GetItem(name).gameObject);
		Do("press Inventory");
		foreach (var name in new[] { "Medkit", "Vodka", "Screw", "AD 'Vityaz'" }) Do("click Grid/" + name, "click Use");
		Assert.Equal((70f, 300f, 2f), (health.health, health.water, health.radiation));
		Assert.Equal(1, Card("Medkit").count);
		Assert.Empty(Cards("Grid", "Vodka"));
		Assert.Equal((1, 2), (Weapons.bolt.GetComponent<ThrowBolt>().bolts, Card("Screw").count));
		Assert.Equal((Weapons.spetial, Weapons.detector), (Weapons.curWeapon, Weapons.detector));
		Assert.True(Weapons.detector.activeInHierarchy);
		Inv.AddItem(library.GetItem("AD 'Vityaz'").gameObject);
		Assert.Equal(1, Card("AD 'Vityaz'").count);

		Do("click Close");
		PickUp(90); PickUp(120); PickUp(150);
		Do("press Inventory");
		int packs = Card("AKM Cartridge").count;
		// Using a pack with no matching gun equipped leaves the card count unchanged.
		Do("click Grid/AKM Cartridge", "click Use");
		Assert.Equal(packs, Card("AKM Cartridge").count);
		// The first weapon card used fills the primary slot, so PM becomes primary and the AKM-74
		// secondary.
		Do("click Grid/PM", "click Use", "click Grid/AKM-74", "click Use");
		Assert.Equal((Weapons.pm, Weapons.ak), (Weapons.primaryWeapon, Weapons.secondaryWeapon));
		Assert.Equal("PM", Inv.primaryWeaponSlot.GetComponentsInChildren<Item>(true).Single().itemNameEn);
		Weapons.ak.GetComponent<Weapon>().ammoInInventory = 60;
		// With the AKM-74 equipped, the last pack goes in: 60 + 30 = 90 and the card disappears.
		Do("click Grid/AKM Cartridge", "click Use");
		Assert.Equal(90, Weapons.ak.GetComponent<Weapon>().ammoInInventory);
		Assert.Empty(Cards("Grid", "AKM Cartridge"));

		// A weapon card used with both slots full puts the primary weapon back in the grid.
		Inv.AddItem(Weapons.invAK);
		Do("click Grid/AKM-74", "click Use");
		// Result: the primary slot is empty, the AKM-74 stays secondary, and the grid holds one PM
		// and one AKM-74 card.
		Assert.Equal((null, Weapons.ak), (Weapons.primaryWeapon, Weapons.secondaryWeapon));
		Assert.Equal(0, Inv.primaryWeaponSlot.transform.childCount);
		Assert.Equal((1, 1), (Cards("Grid", "PM").Length, Cards("Grid", "AKM-74").Length));
	}

	[Fact]
	public void DropPutsThePickupAtTheDropPointAndPutsAwayTheWeapon()
	{
		Start("3");
		PickUp(90); PickUp(240);
		Equip("AKM-74");
		Do("wait 0.6", "press Inventory", "click Grid/Medkit", "click Drop");
		var dropped = Object.FindObjectsOfType<PickUpItem>().Single(p => p.name == "Medkit pickup(Clone)" && (p.transform.position - Scenes.Spawn).magnitude < 3);
		// The dropped medkit lands exactly on dropSpawnPoint.
		Assert.Equal(Inv.dropSpawnPoint.position, dropped.transform.position);
		Assert.Empty(Cards("Grid", "Medkit"));
		Do("click PrimarySlot/AKM-74", "click Drop", "wait 0.1");
		Assert.Null(Weapons.primaryWeapon);
		Assert.Equal(Weapons.knife, Weapons.curWeapon);
		Assert.False(Weapons.ak.activeSelf);
	}

	[Fact]
	public void BuyAndSellMoveCardsAndMoney()
	{
		Start("3");
		var health = Find<PlayerHealth>();
		health.health = 20;
		PickUp(90); PickUp(240); PickUp(270);
		Equip("AKM-74");
		Face(60);
		// Money trace from 1000: buying a medkit leaves 500. The vodka sale and buy-back plus an
		// AKM pack leave 185, a PM pack costs 100 (85), selling a medkit gives 350 (435), and
		// selling the equipped AKM-74 adds 8400 (8835).
		Do("press Use", "click MerchantGrid/Medkit", "click BuySell");
		Assert.Equal(500, Inv.money);
		Assert.Equal(2, Card("Medkit").count);
		Assert.Empty(Cards("MerchantGrid", "Medkit"));
		Do("click MerchantGrid/Medkit");
		Do("click Grid/Vodka", "click BuySell", "click MerchantGrid/Vodka", "click BuySell");
		// Use is not available for a merchant card, so this click changes nothing.
		Do("click MerchantGrid/Vodka", "click Use", "click MerchantGrid/AKM Cartridge", "click BuySell");
		Assert.Equal((185, 1, 1), (Inv.money, Card("Vodka").count, Cards("MerchantGrid", "Vodka").Single().count));
		Do("click MerchantGrid/PM Cartridge", "click BuySell");
		Assert.Equal(85, Inv.money);
		Do("click MerchantGrid/Medkit");
		Do("click Grid/Medkit", "click BuySell");
		Assert.Equal(435, Inv.money);
		Assert.Equal(1, Card("Medkit").count);
		Assert.Single(Cards("MerchantGrid", "Medkit"));
		Do("click Grid/Medkit", "click Use");
		Assert.Equal(70, health.health);
		Do("click PrimarySlot/AKM-74", "click BuySell");
		Assert.Equal(8835, Inv.money);
		Assert.Null(Weapons.primaryWeapon);
		Assert.NotEqual(Weapons.ak, Weapons.curWeapon);
	}

	[Fact]
	public void MoneyGridAndSlotsSurviveSaveLoadAndRestart()
	{
		Start("3");
		PickUp(90); PickUp(240); PickUp(150);
		Equip("AKM-74");
		for (int i = 0; i < 5; i++) Inv.AddItem(Find<ItemsLibrary>().GetItem("Medkit").gameObject);
		Inv.money = 777;
		Do("press F12", "click Close", "press F5", "wait 1.1", "wait 0.1", "click Start", "wait 1.1");
		Assert.Equal("Level", Scene);
		void Check()
		{
			Assert.Equal(777, Inv.money);
			// The first four added medkits filled the picked-up stack to 5, and the fifth opened a
			// new stack after the AKM pack. The equipped AKM-74 sits in its slot, not in the grid.
			Assert.Equal(new[] { "AD 'Vityaz':1", "Screw:3", "Medkit:5", "AKM Cartridge:1", "Medkit:1" }, Inv.gridRoot.GetComponentsInChildren<Item>(true).Select(i => i.itemNameEn + ":" + i.count));
			Assert.Equal("AKM-74", Inv.primaryWeaponSlot.GetComponentsInChildren<Item>(true).Single().itemNameEn);
			Assert.Equal(Weapons.ak, Weapons.primaryWeapon);
		}
		// Checked once after F12/F5 and again after PlayerPrefs goes through a temp file and the
		// level is loaded afresh.
		Check();
		string file = System.IO.Path.GetTempFileName();
		PlayerPrefs.WriteFile(file);
		Scenes.Setup();
		PlayerPrefs.ReadFile(file);
		Host.Load("3");
		System.IO.File.Delete(file);
		Check();
	}
}
