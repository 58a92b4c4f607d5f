/*
 * Runs a Unity inventory screen with two card grids, one for the player and one for a merchant,
 * where each card is an Item whose count is a stack size. After every change, the grids are
 * rescanned into the items and merchantItems arrays, and the player scan also recomputes the
 * shared static weight. Selecting a card stores it in currentItem and opens a context menu whose
 * buttons depend on which grid the card is in and whether the merchant panel is open; the buy,
 * sell, use and drop handlers then act on that card. Weapons and ammo are passed to a
 * WeaponManager, and consumables change PlayerHealth. Save and Load write money, the grid's names
 * and counts, and the two weapon slots to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory: MonoBehaviour
{
    /// <summary>
    /// A weapon slot counts as filled when its transform has a child card. ApplyParameters,
    /// SaveSlots and LoadSlots test for a childCount of 0 or 1, and every card this class places in
    /// a slot gets count 0.
    /// </summary>
    public GameObject primaryWeaponSlot;
    public GameObject secondaryWeaponSlot;
    public GameObject meeleWeaponSlot;
    public GameObject firstSpetialSlot;
    public GameObject secondSpetialSlot;
    public GameObject headSlot;
    public GameObject bodySlot;
    public GameObject firstArtefactSlot;
    public GameObject secondArtefactSlot;
    public GameObject thirdArtefactSlot;
    public GameObject fourArtefactSlot;
    public GameObject fiveArtefactSlot;

    /// <summary>
    /// Update shows the HUD and the inventory object one at a time, switching them when
    /// showInventory changes.
    /// </summary>
    public GameObject hud;

    public GameObject inventory;
    public GameObject merchantPanel;
    public GameObject contextMenu;
    public GameObject description;
    public GameObject stats;
    /// <summary>
    /// Parent of the player's cards. Scan reads its children, and Add and RefreshPlayerItemsGrid
    /// instantiate new cards under it.
    /// </summary>
    public GameObject gridRoot;
    /// <summary>
    /// Parent of the merchant's cards. SetMerchant fills it through AddForMerchant, and
    /// ClearMerchant empties it.
    /// </summary>
    public GameObject merchantGridRoot;

    /// <summary>
    /// This one button handles both buying and selling: BuySellItem picks the direction from where
    /// currentItem sits.
    /// </summary>
    public Button contextBuyButton;
    public Button contextUseButton;
    public Button contextDropButton;
    public Button contextSellButton;

    /// <summary>
    /// Snapshot from the last Scan. It goes stale after any card is created or destroyed, which is
    /// why every mutating method ends with Scan.
    /// </summary>
    public Item[] items;
    public Item[] merchantItems;

    /// <summary>
    /// Counts cards, not units: two stacks of 5 give 2.
    /// </summary>
    public static int itemsCount;

    /// <summary>
    /// Set by SelectItem or SelectItemForMerchant and cleared by DeselectAll. BuySellItem, UseItem
    /// and DropItem read it without a null check, so a card must be selected before they run.
    /// </summary>
    public Item currentItem;

    /// <summary>
    /// Static, so other scripts can open or close the screen. LateUpdate and CloseInventory change
    /// it, and Update applies the change.
    /// </summary>
    public static bool showInventory;

    public float count = 59;
    /// <summary>
    /// In this class, BuyItem is the only code that compares against it. It also appears in the
    /// weight text.
    /// </summary>
    public float maxWeight = 100;

    /// <summary>
    /// Lowered by the full cost on a purchase and raised by 70% of cost on a sale. Save and Load
    /// keep it under the "Money" key.
    /// </summary>
    public float money = 1000;

    /// <summary>
    /// Static total in kg, rewritten by each Scan as the sum of weight times count over the
    /// player's cards.
    /// </summary>
    public static float weight = 0;

    /// <summary>
    /// Maps an English item name to its library Item. ApplyParameters uses it to return a slotted
    /// weapon to the grid, and the save and load code uses it to rebuild cards by name.
    /// </summary>
    private ItemsLibrary itemsLibrary;

    public PlayerHealth playerHealth;
    public WeaponManager weaponManager;

    public Image foodValue;
    public Image waterValue;
    public Image healthValue;
    public Image radiationValue;

    public Text moneyText;
    public Text weightText;

    public Text itemTitle;
    public Text itemDescription;
    public Image itemIcon;

    /// <summary>
    /// Position and rotation where DropItem spawns the item's dropPrefab in the world.
    /// </summary>
    public Transform dropSpawnPoint;


    //save inventory and Items
    public Item[] savedItems;

    private void Awake()
    {
        // Looked up once here, before any Start runs, so the save and load calls can use it.
        itemsLibrary = FindObjectOfType<ItemsLibrary>();
        
    }

    private void Start()
    {
        // Fallbacks for references not set in the editor: the player is found by its "Player" tag.
        if(!playerHealth)
        {
            playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        }

        if (!weaponManager)
        {
            weaponManager = FindObjectOfType<WeaponManager>();
        }

        // The menu starts hidden and is shown only by a selection.
        contextMenu.SetActive(false);
    }


    /// <summary>
    /// Rebuilds the player item array and the total weight from the grid's children.
    /// Inactive cards are included, so a pickup finds its stack while the panel is closed. Weight is
    /// the sum of weight times count: 3 items of 0.5 kg plus 1 item of 2 kg gives 3.5 kg.
    /// </summary>
    private void Scan()
    {
        //останки списка вещей
        items = gridRoot.GetComponentsInChildren<Item>(true);

        // The total is reset before summing so that repeated scans do not accumulate.
        weight = 0;
        for (int i = 0; i < items.Length; i++)
        {
            weight += items[i].weight * items[i].count; // подсчёт веса всех вещей * их количество
        }

        // Stored in a static, so it shows the last scan's card count to any reader.
        itemsCount = items.Length;
    }

    private void ScanForMerchant()
    {
        // Unlike Scan, this call leaves out inactive cards, so the array only holds cards that are
        // active in the hierarchy at scan time.
        merchantItems = merchantGridRoot.GetComponentsInChildren<Item>();
    }

    private void LateUpdate()
    {
        // The toggle is set in LateUpdate, after this frame's Update, so the panel opens or closes
        // in the next frame's Update.
        if (InputManager.inventory)
        {
            showInventory = !showInventory;
        }
    }

    private void Update()
    {
        if (showInventory)
        {
            // Acting only on the switch from closed to open means Scan runs once per opening
            // rather than every frame.
            if (!inventory.activeSelf)
            {
                hud.SetActive(false);
                inventory.SetActive(true);
                // Refreshes items and weight so the text below shows the current load.
                Scan();
            }
        }
        else
        {
            if (inventory.activeSelf)
            {
                hud.SetActive(true);
                inventory.SetActive(false);
            }
        }

        if(showInventory)
        {
            if (playerHealth)
            {
                // Image.fillAmount is clamped to 0..1. For example, hungry 30 with foodTime 60
                // fills half the bar, radiation 2.5 out of the fixed 5 fills half, and health 75
                // out of 100 fills three quarters.
                foodValue.fillAmount = playerHealth.hungry/playerHealth.foodTime;
                waterValue.fillAmount = playerHealth.water / playerHealth.waterTime;
                radiationValue.fillAmount = playerHealth.radiation / 5;
                healthValue.fillAmount = playerHealth.health / 100;
            }

            // The weight line is also updated inside this check, so both texts depend on moneyText
            // being assigned.
            if (moneyText)
            {
                // F0 rounds to a whole number (1000.4 shows as "1000 RUB"), and F2 keeps two
                // decimals (3.5 shows as "3.50").
                moneyText.text = money.ToString("F0") + " RUB";
                weightText.text = "Weight: " + weight.ToString("F2") + " kg (max. " + maxWeight.ToString("F0") + " kg)";
            }
        }

    }


    //выбор предмета в слоте - вызов меню
    public void SelectItem(Item pressedItem)
    {
        // Clears the previous highlight and hides the panels first, so exactly the newly pressed
        // card is highlighted when the panels are shown again.
        DeselectAll();

        currentItem = pressedItem;

        currentItem.Select();

        SetDesctription(pressedItem);

        description.SetActive(true);
        stats.SetActive(false);
        contextMenu.SetActive(true);


        // For a player card, the buy/sell button acts as "sell" and needs both an open merchant
        // panel and a dropPrefab. Drop needs only a dropPrefab, and Use is always enabled.
        if (currentItem.isOnPlayer())//если контекст вызван из инвентаря - определяем доступность элементов меню
        {
            if (merchantPanel.activeSelf && currentItem.dropPrefab) //если активен перс. с прайсом и предмет подлежит выбросу
            {
                contextBuyButton.interactable = true; //то разрешаем продавать
            }
            else
            {
                contextBuyButton.interactable = false;
            }

            if (currentItem.dropPrefab) //если предмет подлежит выбросу
            {
                contextDropButton.interactable = true; //то разрешаем выбрасывать
            }
            else
            {
                contextDropButton.interactable = false;
            }

            contextUseButton.interactable = true; //разрешаем использовать - для всего

        }
        else//если контекст вызван в окне перса. с прайсом - определяем доступность элементов меню
        {
            // For a merchant card, the same button acts as "buy" and works only while the merchant
            // panel is open. A merchant's card cannot be used or dropped.
            if (merchantPanel.activeSelf)
            {
                contextBuyButton.interactable = true;
            }
            else
            {
                contextBuyButton.interactable = false;
            }

            contextDropButton.interactable = false;
            contextUseButton.interactable = false;
        }
    }

    //метод выбора из окна перса. с вещами
    public void SelectItemForMerchant(Item pressedItem)
    {
        // Repeats SelectItem's steps and button rules exactly, so the two grids behave the same. A
        // rule change made in one method has to be made in the other too.
        DeselectAll();

        currentItem = pressedItem;

        currentItem.Select();

        SetDesctription(pressedItem);

        description.SetActive(true);
        stats.SetActive(false);
        contextMenu.SetActive(true);

        if (currentItem.isOnPlayer())
        {
            if (merchantPanel.activeSelf && currentItem.dropPrefab)
            {
                contextBuyButton.interactable = true;
            }
            else
            {
                contextBuyButton.interactable = false;
            }

            if (currentItem.dropPrefab)
            {
                contextDropButton.interactable = true;
            }
            else
            {
                contextDropButton.interactable = false;
            }

            contextUseButton.interactable = true;
        }
        else
        {
            if (merchantPanel.activeSelf)
            {
                contextBuyButton.interactable = true;
            }
            else
            {
                contextBuyButton.interactable = false;
            }

            contextDropButton.interactable = false;
            contextUseButton.interactable = false;
        }


    }

    //Выводим информацию по предмету - общую и по перзу.
    private void SetDesctription(Item pressedItem)
    {
        // The first assignment in each language branch replaces the old text, and every line after
        // it appends. Language 0 selects the Russian fields; any other value selects the English
        // ones.
        itemIcon.sprite = pressedItem.image;

        if (Settings.language == 0)
        {
            itemTitle.text = pressedItem.itemNameRu;

            itemDescription.text = pressedItem.descriptionRu;
            itemDescription.text += "\n";

            itemDescription.text += "\nЦена: " + pressedItem.cost + "RUB";
            // Shows the same 70% that SellItem pays: a cost of 500 shows a sell price of 350.
            itemDescription.text += "\nЦена продажи: " + pressedItem.cost * 0.7f + "RUB";
            itemDescription.text += "\n";

            itemDescription.text += "\nВес: " + pressedItem.weight + "Kg";
            itemDescription.text += "\n";


            // Weapon statistics appear only for primary-type items. Accuracy shows as (1 -
            // accuracity) * 10, so 0.2 gives 8%, and fireRate is multiplied by 60, so 10 gives 600
            // per minute.
            if (pressedItem.type == Item.ItemType.primary)
            {
                itemDescription.text += "\nУрон: " + pressedItem.damage + "HP";
                itemDescription.text += "\nДальность: " + pressedItem.range + " м";
                itemDescription.text += "\nТочность: " + (1-pressedItem.accuracity)*10 + "%";
                itemDescription.text += "\nКол. патронов: " + pressedItem.clipSize;
                itemDescription.text += "\nВремя перезарядки: " + pressedItem.reloadTime + " c";
                itemDescription.text += "\nСкорость стрельбы: " + pressedItem.fireRate*60 + " в/мин";
            }

            // Each effect line appears only when its value is positive, so items without that
            // effect get no line.
            if (pressedItem.heal > 0)
            {
                itemDescription.text += "\nЛечение: " + pressedItem.heal + "% HP";
            }

            if (pressedItem.water > 0)
            {
                itemDescription.text += "\nУтоление жажды: " + pressedItem.water + "% WP";
            }

            if (pressedItem.eat > 0)
            {
                itemDescription.text += "\nСытость: " + pressedItem.eat + "% EP";
            }

            if (pressedItem.radiationHeal > 0)
            {
                itemDescription.text += "\nВывод радиации: " + pressedItem.radiationHeal + "% RP";
            }

            if (pressedItem.rarity > 0)
            {
                itemDescription.text += "\nРедкость (больше - реже): " + pressedItem.rarity;
            }
        }
        else
        {
            itemTitle.text = pressedItem.itemNameEn;

            itemDescription.text = pressedItem.descriptionEn;
            itemDescription.text += "\n";

            itemDescription.text += "\nCost: " + pressedItem.cost + "RUB";
            itemDescription.text += "\nSell cost: " + pressedItem.cost*0.7f + "RUB";
            itemDescription.text += "\n";

            itemDescription.text += "\nWeight: " + pressedItem.weight + "Kg";
            itemDescription.text += "\n";


            if (pressedItem.type == Item.ItemType.primary)
            {
                itemDescription.text += "\nDamage: " + pressedItem.damage + "HP";
                itemDescription.text += "\nRange: " + pressedItem.range + " m";
                // Same formulas as the Russian branch: (1 - 0.2) * 10 shows 8%, and a fireRate of
                // 10 shows 600 shots/min.
                itemDescription.text += "\nAccuracity: " + (1-pressedItem.accuracity)*10 + "%";
                itemDescription.text += "\nClip size: " + pressedItem.clipSize;
                itemDescription.text += "\nReload time: " + pressedItem.reloadTime + " sec";
                itemDescription.text += "\nFire rate: " + pressedItem.fireRate * 60 + " shots/min";
            }

            if (pressedItem.heal > 0)
            {
                itemDescription.text += "\nHeal: " + pressedItem.heal + "% HP";
            }

            if (pressedItem.water > 0)
            {
                itemDescription.text += "\nThirst quenching: " + pressedItem.water + "% WP";
            }

            if (pressedItem.eat > 0)
            {
                itemDescription.text += "\nSatiety: " + pressedItem.eat + "% EP";
            }

            if (pressedItem.radiationHeal > 0)
            {
                itemDescription.text += "\nRadiation heal: " + pressedItem.radiationHeal + "% RP";
            }

            if (pressedItem.rarity > 0)
            {
                itemDescription.text += "\nRarity: " + pressedItem.rarity;
            }
        }
    }

    //снятие выделения со всех элементов
    public void DeselectAll()
    {
        // Clearing currentItem means the action handlers cannot act on a card that was deselected.
        currentItem = null;

        if (items.Length > 0)
        {
            foreach (Item invItem in items)
            {
                invItem.Deselect();
            }
        }
        // Loops over the merchant array from the last ScanForMerchant. ClearGrid rescans after
        // destroying cards so this loop never reaches a destroyed one.
        foreach (Item invItem in merchantItems)
        {
            invItem.Deselect();
        }

        // Returns the right-hand pane to the stats view and hides the menu, undoing what a
        // selection showed.
        description.SetActive(false);
        stats.SetActive(true);
        contextMenu.SetActive(false);
    }

    //метод для кнопки "продажа - покупка"
    public void BuySellItem()
    {
        // The card's grid decides the direction: a merchant card is bought and a player card is
        // sold.
        if(!currentItem.isOnPlayer()) //если предмет не на перонаже - значит он у торговца
        {
            BuyItem();
        }
        else
        {
            SellItem();
        }
    }

    //покупка
    private void BuyItem()
    {
        // The weight test is strict and counts one unit: with 99 kg carried and maxWeight 100, a 1
        // kg item gives 100, which is not less than 100, so the purchase is refused.
        if (!currentItem.isOnPlayer() && money >= currentItem.cost && weight + currentItem.weight < maxWeight)
        {
            string ownName = currentItem.gameObject.name;
            // Add stacks by matching name + "(Clone)" against existing cards. Giving the merchant
            // card its English name makes the player copy "<itemNameEn>(Clone)" and lets it join a
            // stack of the same item.
            currentItem.gameObject.name = currentItem.itemNameEn;
            // Switches the card to player mode before it is copied, so the copy starts out as a
            // player card.
            currentItem.SetForPlayer();

            AddItem(currentItem.gameObject);

            //в наборах предметов у торговца
            if (currentItem.count > 1) //если несколько объектов оставляем один
            {
                // For a stack, the merchant keeps the remainder, and the card gets back its own
                // name and merchant mode after being copied.
                currentItem.count--;
                currentItem.gameObject.name = ownName;
                currentItem.SetForMerchant();
            }
            else //если один объект уничтожаем
            {
                DestroyImmediate(currentItem.gameObject);
            }

            // Only one unit is bought per call, so the full cost of one unit is charged.
            money -= currentItem.cost;
            // Both grids changed, so both arrays are refreshed before DeselectAll loops over them.
            Scan();
            ScanForMerchant();
            DeselectAll();

            contextMenu.SetActive(false);
        }
    }

    //продажа
    private void SellItem()
    {
        if (currentItem.isOnPlayer())
        {
            // The name swap mirrors BuyItem, so the merchant copy stacks with merchant cards made
            // from the same English name.
            string ownName = currentItem.gameObject.name;
            currentItem.gameObject.name = currentItem.itemNameEn;
            

            //Snooker code for weapons - удаление оружия с рук - временный код
            if (currentItem.itemNameEn == "AKM-74")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.curWeapon == weaponManager.ak)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.primaryWeapon = null;
                }

                if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.curWeapon == weaponManager.ak)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.secondaryWeapon = null;
                }

            }

            if (currentItem.itemNameEn == "PM")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.curWeapon == weaponManager.pm)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.primaryWeapon = null;
                }

                if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.curWeapon == weaponManager.pm)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.secondaryWeapon = null;
                }
            }

            // Merchant mode is set before AddForMerchant copies the card, so the copy appears as a
            // merchant card.
            currentItem.SetForMerchant();

            AddForMerchant(currentItem.gameObject);

            // A player stack keeps its remaining units and returns to its own name and player
            // mode. A single unit is destroyed.
            if (currentItem.count > 1)
            {
                currentItem.count--;
                currentItem.gameObject.name = ownName;
                currentItem.SetForPlayer();
            }
            else
            {
                DestroyImmediate(currentItem.gameObject);
            }

            // The seller receives 70% of cost, as shown in the description: 500 gives 350.
            money += currentItem.cost * 0.7f;

            Scan();
            ScanForMerchant();
            DeselectAll();

            contextMenu.SetActive(false);
        }
    }

    //использование
    public void UseItem()
    {
        if (currentItem.isOnPlayer())
        {
            // The effect is applied before a unit is removed, so ApplyParameters still sees the
            // card's fields. For weapons it may add cards of its own, which this method's Scan
            // then picks up.
            ApplyParameters(currentItem);

            // Each use consumes one unit, and the card is destroyed when its last unit is used.
            if (currentItem.count > 1)
            {
                currentItem.count--;
            }
            else
            {
                DestroyImmediate(currentItem.gameObject);
            }

            Scan();
            ScanForMerchant();
            DeselectAll();
        }
    }

    //выброс
    public void DropItem()
    {
        // Only a player card can be dropped. An equipped weapon is released from the manager
        // before it leaves the inventory.
        if (currentItem.isOnPlayer())
        {
            //Snooker code for weapons - удаление оружия с рук - временный код
            if (currentItem.itemNameEn == "AKM-74")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.curWeapon == weaponManager.ak)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.primaryWeapon = null;
                }

                if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.curWeapon == weaponManager.ak)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.secondaryWeapon = null;
                }

            }
            /*
             На этот момент код не читаемый - переближения понятий у меня для оружия - primary т.е. двуручное
             С этой точки.
            */

            if (currentItem.itemNameEn == "PM")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.curWeapon == weaponManager.pm)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.primaryWeapon = null;
                }

                if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.curWeapon == weaponManager.pm)
                    {
                        weaponManager.WeaponSwitch();
                    }
                    weaponManager.secondaryWeapon = null;
                }
            }//конец Snooker кода
            //-----------------------------------------------------------------------

            //выбрасываем объект в мир
            if (currentItem.dropPrefab)
            {
                // The world object appears at the spawn point. One unit is removed below whether
                // or not a prefab was spawned.
                Instantiate(currentItem.dropPrefab, dropSpawnPoint.position, dropSpawnPoint.rotation);
            }
            if (currentItem.count > 1)
            {
                currentItem.count--;
            }
            else
            {
                DestroyImmediate(currentItem.gameObject);
            }

            Scan();
            ScanForMerchant();
            DeselectAll();

        }
    }


    //метод внешнего вызова - добавление вещи (даункаст но вообще предполагается через компонент )
    public void AddItem(GameObject itemType)
    {
        // Sends items three ways: ammo goes to AddAmmo, a "Screw" goes straight to the bolt
        // thrower without becoming a card, and everything else goes to Add.
        if (itemType.GetComponent<Item>().type == Item.ItemType.bullets)
        {
            AddAmmo(itemType);
        }
        else if (itemType.GetComponent<Item>().type == Item.ItemType.spetial)
        {

            if (itemType.GetComponent<Item>().itemNameEn == "Screw")
            {
                // At zero bolts the thrower is set through SetBolt before the count goes up, so
                // the first screw picked up also equips it.
                if (weaponManager.bolt.GetComponent<ThrowBolt>().bolts == 0)
                {
                    weaponManager.SetBolt(weaponManager.bolt);
                }
                weaponManager.bolt.GetComponent<ThrowBolt>().bolts++;
            }
            else
            {
                Add(itemType);
            }
        }
        //если предмет не позиционируется как боеприпасы и стратегический - общий метод
        else
        {
            Add(itemType);
        }
    }

    //метод для добавления вещей в инвентарь или поиск наложения
    private void Add(GameObject itemType)
    {
        // Scanning first makes the search below see every card, inactive ones included.
        Scan(); //обновили массив объектов инвентаря


        //Проверяем, есть ли в инвентаре уже данный тип вещи
        bool doesntExists = true;

        foreach (Item invItem in items)
        {
            // Every card found is put back into player mode on each call, not just the matching
            // one.
            invItem.SetForPlayer();
            
            //запаковываем в такие скобки т.к. для инвентаря iteType - это общий шаблон
            // invItem.name - вещь в конкретном слоте
            //то, что выбрано ( itemType.name ) + (Clone) = invItem.name
            if (itemType.name + "(Clone)" == invItem.name)
            {
                //если на складе бесконечное количество - добавляем
                if (invItem.maxCount == 0)
                {
                    // A maxCount of 0 means the stack has no limit.
                    invItem.count++;
                    doesntExists = false;
                    break;
                }
                else if (invItem.count < invItem.maxCount)
                {
                    invItem.count++;
                    doesntExists = false;
                    break;
                }
                else
                {
                    // A full stack does not end the search, so a later card with the same name can
                    // still take the unit.
                    doesntExists = true;
                }
            }

        }

        //если положить нельзя - создаём новую вещь
        if (doesntExists)
        {
            GameObject tempItem;

            // Reached when there is no match or every match is full. The new card always holds one
            // unit, whatever count the source carried.
            tempItem = Instantiate(itemType, gridRoot.transform);
            tempItem.GetComponent<Item>().count = 1;
            tempItem.GetComponent<Item>().SetForPlayer(); //ставим цвет картинок

            // The card's scale comes from the item's width and height, which sizes it in the grid.
            tempItem.transform.localScale = new Vector3(tempItem.GetComponent<Item>().width, tempItem.GetComponent<Item>().height, 1); //выставить актуальные размеры инвентарной карты
        }

        //обновляем перед выходом
        Scan();
    }


    //метод для добавления вещей в инвентарь торговца
    private void AddForMerchant(GameObject itemType)
    {
        // The search only covers merchant cards that are active at this moment, because of how
        // ScanForMerchant collects them.
        ScanForMerchant();

        bool doesntExists = true;

        foreach (Item invItem in merchantItems)
        {
            invItem.SetForMerchant();
            // Uses the same name + "(Clone)" stacking rules as Add, with maxCount 0 meaning no
            // limit.
            if (itemType.name + "(Clone)" == invItem.name)
            {
                if (invItem.maxCount == 0)
                {
                    invItem.count++;
                    doesntExists = false;
                    break;
                }
                else if (invItem.count < invItem.maxCount)
                {
                    invItem.count++;
                    doesntExists = false;
                    break;
                }
                else
                {
                    doesntExists = true;
                }
            }
        }

        if (doesntExists)
        {
            GameObject tempItem;

            tempItem = Instantiate(itemType, merchantGridRoot.transform);

            tempItem.GetComponent<Item>().count = 1;
            tempItem.GetComponent<Item>().SetForMerchant();

            tempItem.transform.localScale = new Vector3(tempItem.GetComponent<Item>().width, tempItem.GetComponent<Item>().height, 1);
        }

        // Rescans so merchantItems includes a card created here.
        ScanForMerchant();
    }


    //метод для добавления патронов
    private void AddAmmo(GameObject itemType)
    {
        if (itemType.GetComponent<Item>().type == Item.ItemType.bullets)
        {
            // An equipped AK with fewer than 120 reserve rounds gains 30, checking primary before
            // secondary. The test happens before the addition, so 100 becomes 130. At 120 or more,
            // or with no AK equipped, the cartridge becomes a grid card through Add.
            if (itemType.GetComponent<Item>().itemNameEn == "AKM Cartridge")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.primaryWeapon == weaponManager.ak)
                    {
                        if (weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory < 120)
                        {
                            weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory += 30;
                        }
                        else
                        {
                            Add(itemType);
                        }
                    }
                    else
                    {
                        Add(itemType);
                    }
                }
                else if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.secondaryWeapon == weaponManager.ak)
                    {
                        if (weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory < 120)
                        {
                            weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory += 30;
                        }
                        else
                        {
                            Add(itemType);
                        }
                    }
                    else
                    {
                        Add(itemType);
                    }
                }
                else
                {
                    Add(itemType);
                }
            }

            // The same rule for the PM with a limit of 28 and a step of 7: 21 becomes 28, and a
            // reserve of 28 or more makes a card.
            if (itemType.GetComponent<Item>().itemNameEn == "PM Cartridge")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.primaryWeapon == weaponManager.pm)
                    {
                        if (weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory < 28)
                        {
                            weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory += 7;
                        }
                        else
                        {
                            Add(itemType);
                        }
                    }
                }
                else if (weaponManager.secondaryWeapon)
                {
                    if (weaponManager.secondaryWeapon == weaponManager.pm)
                    {
                        if (weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory < 28)
                        {
                            weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory += 7;
                        }
                        else
                        {
                            Add(itemType);
                        }
                    }
                    else
                    {
                        Add(itemType);
                    }
                }
                else
                {
                    Add(itemType);
                }
            }
        }
    }


    //метод для закрытия инвентаря
    public void CloseInventory()
    {
        // Clearing the flag lets the next Update hide the inventory and show the HUD again. The
        // merchant's cards are destroyed, so SetMerchant has to restock them next time.
        showInventory = false;
        ClearMerchant();
        merchantPanel.SetActive(false);
        DeselectAll();
    }

    
    //применение эффекта от предмета
    public void ApplyParameters(Item applyedItem)
    {
        // The primary slot is tried first and the secondary second. Each slot card has count 0 and
        // is centred in its slot, and the manager is told which weapon to hold.
        if(applyedItem.type == Item.ItemType.primary)
        {
            if (primaryWeaponSlot.transform.childCount == 0)
            {
                if (applyedItem.itemNameEn == "AKM-74")
                {
                    GameObject akInventory;

                    akInventory = Instantiate(weaponManager.invAK, primaryWeaponSlot.transform);

                    akInventory.GetComponent<Item>().count = 0;
                    akInventory.GetComponent<Item>().SetForPlayer();
                    akInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    akInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;

                    weaponManager.SetPrimary(weaponManager.ak);
                }
                else if (applyedItem.itemNameEn == "PM")
                {
                    GameObject pmInventory;

                    pmInventory = Instantiate(weaponManager.invPM, primaryWeaponSlot.transform);

                    pmInventory.GetComponent<Item>().count = 0;
                    pmInventory.GetComponent<Item>().SetForPlayer();
                    pmInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    pmInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;

                    weaponManager.SetPrimary(weaponManager.pm);
                }
            }
            else if (secondaryWeaponSlot.transform.childCount == 0)
            {
                if (applyedItem.itemNameEn == "AKM-74")
                {
                    GameObject akInventory;

                    akInventory = Instantiate(weaponManager.invAK, secondaryWeaponSlot.transform);

                    akInventory.GetComponent<Item>().count = 0;
                    akInventory.GetComponent<Item>().SetForPlayer();
                    akInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    akInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;

                    weaponManager.SetSecondary(weaponManager.ak);
                }
                else if (applyedItem.itemNameEn == "PM")
                {
                    GameObject pmInventory;

                    pmInventory = Instantiate(weaponManager.invPM, secondaryWeaponSlot.transform);

                    pmInventory.GetComponent<Item>().count = 0;
                    pmInventory.GetComponent<Item>().SetForPlayer();
                    pmInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    pmInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;

                    weaponManager.SetSecondary(weaponManager.pm);
                }
            }
            else if (primaryWeaponSlot.transform.childCount == 1)
            {
                if (applyedItem.itemNameEn == "AKM-74")
                {
                    weaponManager.primaryWeapon = null;
                    // The slot reference is cleared before WeaponSwitch runs. The slot's weapon goes
                    // back to the grid as a card, and so does the used card.
                    weaponManager.WeaponSwitch();

                    AddItem(itemsLibrary.GetItem(primaryWeaponSlot.transform.GetChild(0).GetComponent<Item>().itemNameEn).gameObject);
                    DestroyImmediate(primaryWeaponSlot.transform.GetChild(0).gameObject);

                    AddItem(weaponManager.invAK);
                }
                else if (applyedItem.itemNameEn == "PM")
                {
                    weaponManager.primaryWeapon = null;
                    weaponManager.WeaponSwitch();
                    
                    AddItem(itemsLibrary.GetItem(primaryWeaponSlot.transform.GetChild(0).GetComponent<Item>().itemNameEn).gameObject);
                    DestroyImmediate(primaryWeaponSlot.transform.GetChild(0).gameObject);

                    AddItem(weaponManager.invPM);
                }
            }
            else if (secondaryWeaponSlot.transform.childCount == 1)
            {
                if (applyedItem.itemNameEn == "AKM-74")
                {
                    // Same exchange as the primary branch, but on the secondary slot.
                    weaponManager.secondaryWeapon = null;
                    weaponManager.WeaponSwitch();

                    AddItem(itemsLibrary.GetItem(secondaryWeaponSlot.transform.GetChild(0).GetComponent<Item>().itemNameEn).gameObject);
                    DestroyImmediate(secondaryWeaponSlot.transform.GetChild(0).gameObject);

                    AddItem(weaponManager.invAK);
                }
                else if (applyedItem.itemNameEn == "PM")
                {
                    weaponManager.secondaryWeapon = null;
                    weaponManager.WeaponSwitch();

                    AddItem(itemsLibrary.GetItem(secondaryWeaponSlot.transform.GetChild(0).GetComponent<Item>().itemNameEn).gameObject);
                    DestroyImmediate(secondaryWeaponSlot.transform.GetChild(0).gameObject);

                    AddItem(weaponManager.invPM);
                }
            }
        }

        // Uses the same reserve limits as AddAmmo: 30 up to 120 for the AK and 7 up to 28 for the
        // PM. When a cartridge cannot be loaded, it is given back as a card through AddItem, which
        // replaces the unit UseItem is about to remove.
        if(applyedItem.type == Item.ItemType.bullets)
        {
            if(applyedItem.itemNameEn == "AKM Cartridge")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.primaryWeapon == weaponManager.ak)
                    {
                        if (weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory < 120)
                        {
                            weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory += 30;
                        }
                        else
                        {
                            AddItem(weaponManager.akBulletPrefab);
                        }
                    }
                }
                else if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.ak)
                {
                    if (weaponManager.secondaryWeapon == weaponManager.ak)
                    {
                        if (weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory < 120)
                        {
                            weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory += 30;
                        }
                        else
                        {
                            AddItem(weaponManager.akBulletPrefab);
                        }
                    }
                }
                else
                {
                    AddItem(weaponManager.akBulletPrefab);
                }

            }
            else if(applyedItem.itemNameEn == "PM Cartridge")
            {
                if (weaponManager.primaryWeapon && weaponManager.primaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.primaryWeapon == weaponManager.pm)
                    {
                        if (weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory < 28)
                        {
                            weaponManager.primaryWeapon.GetComponent<Weapon>().ammoInInventory += 7;
                        }
                        else
                        {
                            AddItem(weaponManager.pmBulletPrefab);
                        }
                    }
                }
                else if (weaponManager.secondaryWeapon && weaponManager.secondaryWeapon == weaponManager.pm)
                {
                    if (weaponManager.secondaryWeapon == weaponManager.pm)
                    {
                        if (weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory < 28)
                        {
                            weaponManager.secondaryWeapon.GetComponent<Weapon>().ammoInInventory += 7;
                        }
                        else
                        {
                            AddItem(weaponManager.pmBulletPrefab);
                        }
                    }
                }
                else
                {
                    AddItem(weaponManager.pmBulletPrefab);
                }
            }
        }
        if (applyedItem.type == Item.ItemType.artefact)
        {
            if (firstArtefactSlot.transform.childCount == 0)
            {
                

            }
        }
        if (applyedItem.type == Item.ItemType.body)
        {
           
        }
        if (applyedItem.type == Item.ItemType.head)
        {
        }
        if (applyedItem.type == Item.ItemType.spetial)
        {
            // Using a screw card sets the bolt thrower and adds one bolt. A card named "AD
            // 'Vityaz'" equips the detector.
            if (applyedItem.itemNameEn == "Screw")
            {
                weaponManager.SetBolt(weaponManager.bolt);
                weaponManager.bolt.GetComponent<ThrowBolt>().bolts++;
            }
            if(applyedItem.itemNameEn == "AD 'Vityaz'")
            {
                weaponManager.SetDetector(weaponManager.detector);
            }
        }
        if (applyedItem.type == Item.ItemType.stuff)
        {
        }
        // Water and food are scaled by the stat's full span: water 5 with waterTime 60 adds 60 *
        // 0.5 = 30. A radiationHeal of 4 removes 5 * 0.4 = 2, which is 40% of the bar that Update
        // draws as radiation / 5. The bars clamp their fill to 0..1, so values past either end
        // show as empty or full.
        if (applyedItem.type == Item.ItemType.consumable)
        {
            if (applyedItem.heal > 0)
            {
                playerHealth.health += applyedItem.heal;
            }
            if (applyedItem.water > 0)
            {
                playerHealth.water += playerHealth.waterTime * (applyedItem.water * 0.1f);
            }
            if (applyedItem.eat > 0)
            {
                playerHealth.hungry += (applyedItem.eat * 0.1f) * (playerHealth.foodTime);
            }
            if (applyedItem.radiationHeal > 0)
            {
                playerHealth.radiation -= 5*(applyedItem.radiationHeal * 0.1f);
            }
        }
    }


    //метод вызывается снаружи для загрузки предметов торговца
    public void SetMerchant(GameObject[] tempItems) //tempItems - массив BuyPanel.GetComponents<Item>();
    {
        // Each prefab goes through AddForMerchant, so repeated entries can stack under its rules.
        foreach (GameObject gO in tempItems)
        {
            AddForMerchant(gO);
        }

        // Setting the flag makes the next Update open the inventory, and the merchant panel is
        // shown with it.
        showInventory = true;
        merchantPanel.SetActive(true);
    }


    //метод для очистки лотка торговца
    private void ClearMerchant()
    {
        // Hides the panel after the grid is emptied and rescanned.
        ClearGrid(merchantGridRoot);
        merchantPanel.SetActive(false);
    }

    //метод очистки продолжение
    private void ClearGrid(GameObject root)
    {
        // Children are destroyed from the last index down, so removing one does not shift the
        // index of a child still to be visited.
        for (int i = root.transform.childCount - 1; i >= 0; i--)
        {
           DestroyImmediate(root.transform.GetChild(i).gameObject);
        }

        // Rescanning stops merchantItems from holding destroyed cards, which DeselectAll would
        // otherwise loop over.
        ScanForMerchant();
    }




    
    //сохранить данные инвентаря
    public void Save()
    {
        // Money is written first, then the grid list, then the two weapon slots.
        PlayerPrefs.SetFloat("Money", money);

        SaveInventoryList();
        SaveSlots();
    }

    //загрузить данные инвентаря
    public void Load()
    {
        // Without a saved key, the money already in the field is kept.
        if (PlayerPrefs.HasKey("Money"))
        {
            money = PlayerPrefs.GetFloat("Money");
        }

        // The grid is rebuilt before the slots. Each step destroys its own old cards first.
        LoadInventoryList();
        LoadSlots();
    }

    //сохранить содержимое инвентаря и параметры каждого предмета
    private void SaveInventoryList()
    {
        //подключаем инвентарь для обхода по слотам
        inventory.SetActive(true);

        //обновить массив itme
        Scan();

        // Создаем массив для временного хранения сохраняемых данных
        savedItems = new Item[items.Length];

        // Each card is mapped to its library item by English name, so loading can rebuild it from
        // that item's invObj.
        for (int i = 0; i < savedItems.Length; i++)
        {
            savedItems[i] = itemsLibrary.GetItem(items[i].itemNameEn);
        }

        //отключаем инвентарь
        inventory.SetActive(false);

        //сохраняем параметры инвентарных вещей
        PlayerPrefs.SetInt("PlayerInventoryItemsSaved", 1);
        // The length key tells loading how many indexed entries to read. With two cards, the keys
        // are ...Name0, ...Name0Count, ...Name1 and ...Name1Count.
        PlayerPrefs.SetInt("PlayerInventoryGridLength", savedItems.Length);

        for (int i = 0; i < savedItems.Length; i++)
        {
            PlayerPrefs.SetString("PlayerInventoryGridItemName" + i, savedItems[i].itemNameEn);
            // The count comes from the grid card itself, because the library item does not hold
            // the player's stack size.
            PlayerPrefs.SetInt("PlayerInventoryGridItemName" + i + "Count", items[i].count);
        }

        if (savedItems.Length > 0)
        {
            PlayerPrefs.SetString("PlayerInventoryGridItemName" + savedItems[0].itemNameEn, savedItems[0].itemNameEn);
        }
    }

    //загрузка списка вещей игрока
    private void LoadInventoryList()
    {
        // The flag key written by SaveInventoryList separates a saved game from a first run.
        if (PlayerPrefs.HasKey("PlayerInventoryItemsSaved"))
        {
            int amount = PlayerPrefs.GetInt("PlayerInventoryGridLength");
            savedItems = new Item[amount];

            //загрузка массива
            for (int i = 0; i < savedItems.Length; i++)
            {
                // Names are resolved through the library in saved order, so index i here matches
                // the Count key read in RefreshPlayerItemsGrid.
                savedItems[i] = itemsLibrary.GetItem(PlayerPrefs.GetString("PlayerInventoryGridItemName" + i));
            }

            //передача массива в инвентарь
            RefreshPlayerItemsGrid();
        }
        else
        {
            //если первая игра
            DeselectAll();
            // On a first run, the editor-placed grid is kept and only scanned.
            Scan();
        }
    }


    //очистка сетки инвентаря и заполнение содержимым массива билдополов
    private void RefreshPlayerItemsGrid()
    {
        //подключаем инвентарь для работы с ним
        inventory.SetActive(true);

        //очистка инвентаря перед загрузкой при входе
        while (gridRoot.transform.childCount > 0) //пока в контейнере вещей есть что-то
        {
            // DestroyImmediate removes a child while the transform is being enumerated, which can
            // skip the next one. The enclosing while loop repeats the pass until none are left.
            foreach (Transform child in gridRoot.transform)
            {
                DestroyImmediate(child.gameObject);
            }
        }

        //загрузка вещей в пустую сетку
        Scan(); //перезагружаем массив вещей

        if (savedItems.Length > 0) // объекты есть
        {
            for (int i = 0; i < savedItems.Length; i++)
            {
                GameObject itemObject;

                // Each card is made from the library item's invObj prefab, which also sets its
                // name for later stacking.
                itemObject = Instantiate(savedItems[i].invObj, gridRoot.transform);

                // The count comes from the same index as the name, so order must match between
                // save and load.
                itemObject.GetComponent<Item>().count = PlayerPrefs.GetInt("PlayerInventoryGridItemName" + i + "Count");
                itemObject.GetComponent<Item>().SetForPlayer();

                itemObject.transform.localScale = new Vector3(itemObject.GetComponent<Item>().width, itemObject.GetComponent<Item>().height, 1);
            }
        }

        // The old selection may point to a destroyed card, so it is dropped.
        currentItem = null;

        // Refreshes items and weight from the rebuilt cards before the inventory object is turned
        // off again. If the panel had been open, Update turns it back on in the next frame because
        // showInventory has not changed.
        Scan();
        //отключаем инвентарь
        inventory.SetActive(false);
    }

    //Save
    //Сохраняем слоты оружия при закрытии игры и перезагрузке сцены
    //SWITCH при сохранении не используется - там запись и сразу чтение в игре
    private void SaveSlots()
    {
        // A slot is saved by its card's English name, or as "none" when it does not hold exactly
        // one card.
        if (primaryWeaponSlot.transform.childCount == 1)
        {
            PlayerPrefs.SetString("PlayerInventoryPrimaryWeapon", primaryWeaponSlot.transform.GetChild(0).gameObject.GetComponent<Item>().itemNameEn);
        }
        else
        {
            PlayerPrefs.SetString("PlayerInventoryPrimaryWeapon", "none");
        }

        if (secondaryWeaponSlot.transform.childCount == 1)
        {
            PlayerPrefs.SetString("PlayerInventorySecondaryWeapon", secondaryWeaponSlot.transform.GetChild(0).gameObject.GetComponent<Item>().itemNameEn);
        }
        else
        {
            PlayerPrefs.SetString("PlayerInventorySecondaryWeapon", "none");
        }
    }

    //Load
    //Загружаем слоты оружия в игру при загрузке уровня
    //SWITCH при загрузке с связываем с переключением увющей PlayerInventoryPrimaryWeapon,
    //с текстом из карточки предмета.
    private void LoadSlots()
    {
        string weaponKey = string.Empty;

        // The current slot cards are destroyed first, so a load does not add a second card to a
        // filled slot.
        if (primaryWeaponSlot.transform.childCount == 1)
        {
            DestroyImmediate(primaryWeaponSlot.transform.GetChild(0).gameObject);
        }
        if (secondaryWeaponSlot.transform.childCount == 1)
        {
            DestroyImmediate(secondaryWeaponSlot.transform.GetChild(0).gameObject);
        }


        // A missing key is treated the same as a saved "none", and that slot stays empty.
        if (PlayerPrefs.HasKey("PlayerInventoryPrimaryWeapon"))
        {
            weaponKey = PlayerPrefs.GetString("PlayerInventoryPrimaryWeapon");
        }
        else
        {
            weaponKey = "none";
        }

        if (weaponKey != "none")
        {
            // Only "AKM-74" and "PM" are rebuilt. Any other saved name leaves the slot empty. Each
            // card is made like in ApplyParameters: count 0, player mode, centred.
            if (weaponKey == "AKM-74")
            {
                GameObject akInventory;

                akInventory = Instantiate(weaponManager.invAK, primaryWeaponSlot.transform);

                akInventory.GetComponent<Item>().count = 0;
                akInventory.GetComponent<Item>().SetForPlayer();
                akInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                akInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;
            }
            if (weaponKey == "PM")
            {
                GameObject pmInventory;

                pmInventory = Instantiate(weaponManager.invPM, primaryWeaponSlot.transform);

                pmInventory.GetComponent<Item>().count = 0;
                pmInventory.GetComponent<Item>().SetForPlayer();
                pmInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                pmInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;
            }
        }

        // weaponKey is reused here and set again from the secondary key before it is tested.
        if (PlayerPrefs.HasKey("PlayerInventorySecondaryWeapon"))
        {
            weaponKey = PlayerPrefs.GetString("PlayerInventorySecondaryWeapon");
        }
        else
        {
            weaponKey = "none";
        }

        if (weaponKey != "none")
        {
            // Rebuilds the secondary slot by the same rules as the primary slot above.
            if (weaponKey == "AKM-74")
            {
                GameObject akInventory;

                akInventory = Instantiate(weaponManager.invAK, secondaryWeaponSlot.transform);

                akInventory.GetComponent<Item>().count = 0;
                akInventory.GetComponent<Item>().SetForPlayer();
                akInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                akInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;
            }
            if (weaponKey == "PM")
            {
                GameObject pmInventory;

                pmInventory = Instantiate(weaponManager.invPM, secondaryWeaponSlot.transform);

                pmInventory.GetComponent<Item>().count = 0;
                pmInventory.GetComponent<Item>().SetForPlayer();
                pmInventory.GetComponent<RectTransform>().localPosition = Vector3.zero;
                pmInventory.GetComponent<RectTransform>().localRotation = Quaternion.identity;
            }
        }

    }

}
