/*
 * Builds the in-game shop screen from ShopItems data and the player's CurrentStats, and runs the
 * buy flow. Each set method refreshes one section. Weapon and gear upgrades and consumables are
 * priced in Coins, and ammo packs and the extra slot in MOM Points. A slot is marked sold out when
 * there is nothing left to buy. A buy call records selectedItemType and selectedItem and opens the
 * confirm popup. confirmBuy then applies the purchase to CurrentStats, debits the Unibiller
 * balances and rebuilds every section. Start, prepareShop and setFront run the same four
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{

    public confirmWindow confirmPopUp;
    public coinItem[] damageItems;
    public ammoItemsList ammoItems;
    public coinItem[] consumableItems;
    public ShopItemSlot itemSlot;
    public ShopItemSlot extraSlot;
    public Text txt_coins;
    public Text txt_momPoints;
	public GameObject soldOut;

    /// <summary>
    /// Set by every buy call and read by confirmBuy; both keep the last selection after a cancel.
    /// </summary>
    private itemType selectedItemType;
    private Item selectedItem;
    /// <summary>
    /// Ranges from 0 to ammoTypes - 1 and picks shotgun, laser or bomb ammo; the arrow buttons wrap
    /// it around.
    /// </summary>
    private int selectedAmmoType = 0;
    /// <summary>
    /// Only buyAmmo sets this, so any other purchase passes confirmBuy whatever the last ammo pick
    /// left, or 0 before any pick.
    /// </summary>
    private int selectedQuantity;
    private int ammoTypes = 3;

    [System.Serializable]
    public struct coinItem
    {
        public Button itemButton;
        public Image itemImage;
        public Text itemPrice;
        /// <summary>
        /// Set once a sold-out marker has been added, so later refreshes don't stack a second
        /// marker.
        /// </summary>
        public bool soldOut;
    }

    [System.Serializable]
    public struct confirmWindow
    {
        public GameObject confirmPanel;
        public Text description;
        public Image image;
    }

    [System.Serializable]
    public struct ammoItemsList
    {
        public GameObject ammoContainer;
    }

    // Use this for initialization
    void Start()
    {

        setDmgItems();
        setAmmoItems();
        setComsumables();
        setExtraSlot();

    }

    /// <summary>
    /// Reads both balances again every physics step, so the labels follow purchases and ad rewards
    /// made anywhere.
    /// </summary>
    void FixedUpdate()
    {
        txt_coins.text = Unibiller.GetCurrencyBalance("Coins").ToString();
        txt_momPoints.text = Unibiller.GetCurrencyBalance("MOM Points").ToString();

    }
    //     FUNCIONES DE ASIGNACION DE VALORES DE LOS ITEMS (SPRITE, TEXTO, VARIABLES, ETC)

    public void prepareShop()
    {
        setDmgItems();
        setAmmoItems();
        setComsumables();
        setExtraSlot();
    }

    /// <summary>
    /// Button i shows the next level of its item. checkItemLevel gives the current level, and + 1
    /// asks ShopItems for the record above it, so shotgun level 1 shows the level-2 record and its
    /// price.
    /// </summary>
    private void setDmgItems()
    {
        for (int i = 0; i < damageItems.Length; i++)
        {
            Sprite img = null;
            int price = 0;
            Item itemInfo = new Item();

            switch (i)
            {
                case 0:
                    itemInfo = ShopItems.instance.getShopItem(itemType.pistol, checkItemLevel(itemType.pistol) + 1);
                    break;
                case 1:
                    itemInfo = ShopItems.instance.getShopItem(itemType.shotgun, checkItemLevel(itemType.shotgun) + 1);
                    break;
                case 2:
                    itemInfo = ShopItems.instance.getShopItem(itemType.laser, checkItemLevel(itemType.laser) + 1);
                    break;
                case 3:
                    itemInfo = ShopItems.instance.getShopItem(itemType.shield, checkItemLevel(itemType.shield) + 1);
                    break;
                case 4:
                    itemInfo = ShopItems.instance.getShopItem(itemType.timer, checkItemLevel(itemType.timer) + 1);
                    break;
                default:
                    break;
            }

            // The price is taken only when the record has a sprite; otherwise the slot shows no
            // image and a price of 0.
            if (itemInfo.itemImage != null)
            {
                img = itemInfo.itemImage;
                price = itemInfo.coinPrice;
            }

            damageItems[i].itemImage.sprite = img;

            damageItems[i].itemPrice.text = price.ToString();
            // A coinPrice of 0 means there is no next level to sell, so the button is disabled and
            // marked sold out. Too few coins only disables it, and a later refresh can turn it
            // back on.
            if (itemInfo.coinPrice > Unibiller.GetCurrencyBalance("Coins") || itemInfo.coinPrice == 0)
            {
                damageItems[i].itemButton.interactable = false;
                // damageItems[i].soldOut is written in place in the struct array, and nothing here
                // clears it, so the marker is added once and stays.
                if (itemInfo.coinPrice == 0 && damageItems[i].soldOut == false)
                {
                    damageItems[i].soldOut = true;
			
                    setSoldOut(damageItems[i].itemButton.gameObject);
                }


            }
            else
            {
                damageItems[i].itemButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// Maps an upgradeable type to its level in CurrentStats. Any other type gives -1, so a caller
    /// that adds 1 asks for level 0.
    /// </summary>
    private int checkItemLevel(itemType type)
    {
        int lvl = -1;
        switch (type)
        {
            case itemType.pistol:
                lvl = CurrentStats.instance.pistolLvl;
                break;
            case itemType.shotgun:
                lvl = CurrentStats.instance.shotgunLvl;
                break;
            case itemType.laser:
                lvl = CurrentStats.instance.laserLvl;
                break;
            case itemType.bomb:
                lvl = CurrentStats.instance.bombLvl;
                break;
            case itemType.shield:
                lvl = CurrentStats.instance.shieldLevel;
                break;
            case itemType.timer:
                lvl = CurrentStats.instance.timerLevel;
                break;

            default:
                lvl = -1;
                break;
        }
        return lvl;

    }

    /// <summary>
    /// Rebuilds the ammo list for the type picked by selectedAmmoType. The old slots are destroyed,
    /// then one slot is cloned from itemSlot for each record ShopItems holds for that type.
    /// </summary>
    private void setAmmoItems()
    {
        itemType type = itemType.shotgunAmmo;
        switch (selectedAmmoType)
        {
            case 0:
                type = itemType.shotgunAmmo;
                break;

            case 1:
                type = itemType.laserAmmo;
                break;
            case 2:
                type = itemType.bombAmmo;
                break;

            default:
                break;
        }

        // buyAmmo sets the same type again from selectedAmmoType, as a cancelled confirm may change it.
        selectedItemType = type;
        //destroys childs
        for (int i = ammoItems.ammoContainer.transform.childCount - 1; i >= 0; i--)
        {
            // Unity defers Destroy to the end of the frame, so the old slots stay in the container
            // beside the new ones until then.
            Transform t = ammoItems.ammoContainer.transform.GetChild(i);
            Destroy(t.gameObject);
        }

        Item[] newItem;
        newItem = ShopItems.instance.getAmmoItems(type);

        // A type with no entry leaves the list empty.
        if (newItem == null)
        {
        }
        else
        {
            for (int i = 0; i < newItem.Length; i++)
            {
                GameObject temp = Instantiate(this.itemSlot.gameObject) as GameObject;
                temp.transform.SetParent(ammoItems.ammoContainer.transform); //takes canvas as parent of temp
                ShopItemSlot itemSlot = temp.GetComponent<ShopItemSlot>();

                itemSlot.image.sprite = newItem[i].itemImage;
                itemSlot.image.SetNativeSize();
                itemSlot.price.text = newItem[i].realPrice.ToString();
                // The level is copied to a variable declared inside the loop so each listener
                // keeps its own value. A listener that captured i would see its value after the
                // loop ends.
                int aux = newItem[i].level;
                itemSlot.button.onClick.AddListener(() => buyAmmo(aux));

                // Ammo is priced in MOM Points through realPrice, unlike the coin sections.
                if (Unibiller.GetCurrencyBalance("MOM Points") < newItem[i].realPrice)
                    itemSlot.button.interactable = false;

                // A pack is sold out when the player's max quantity already reaches its amount.
                // With a max of 20, packs of 20 or less are disabled but a pack of 30 is not.
                switch (type)
                {
                    case itemType.shotgunAmmo:
                        if (CurrentStats.instance.maxShotgunQuantity >= newItem[i].amount)
                        {
                            itemSlot.button.interactable = false;
                            if (itemSlot.soldOut == false)
                            {
                                itemSlot.soldOut = true;
                                setSoldOut(itemSlot.gameObject);
                            }
                        }
                        break;
                    case itemType.laserAmmo:
                        if (CurrentStats.instance.maxLaserQuantity >= newItem[i].amount)
                        {
                            itemSlot.button.interactable = false;
                            if (itemSlot.soldOut == false)
                            {
                                itemSlot.soldOut = true;
                                setSoldOut(itemSlot.gameObject);
                            }
                        }
                        break;
                    case itemType.bombAmmo:
                        if (CurrentStats.instance.maxBombQuantity >= newItem[i].amount)
                        {
                            itemSlot.button.interactable = false;
                            if (itemSlot.soldOut == false)
                            {
                                itemSlot.soldOut = true;
                                setSoldOut(itemSlot.gameObject);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Offers the slot one above CurrentStats.currentSlots, priced in MOM Points. A realPrice of 0
    /// marks it sold out, as with the weapons.
    /// </summary>
    private void setExtraSlot()
    {
        itemType type = itemType.slotSpace;
        Item itemInfo = ShopItems.instance.getShopItem(type, CurrentStats.instance.currentSlots + 1);

        extraSlot.image.sprite = itemInfo.itemImage;
        extraSlot.price.text = itemInfo.realPrice.ToString();

        if (itemInfo.realPrice > Unibiller.GetCurrencyBalance("MOM Points") || itemInfo.realPrice == 0)
        {
            extraSlot.button.interactable = false;
            if (itemInfo.realPrice == 0 && extraSlot.soldOut == false)
            {
                extraSlot.soldOut = true;
                setSoldOut(extraSlot.gameObject);
            }
        }
        else
        {
            extraSlot.button.interactable = true;
        }

    }

	/// <summary>
	/// The marker is parented last under the slot and moved onto the slot's position.
	/// setComsumables relies on it being the last child when it removes the marker.
	/// </summary>
	private void setSoldOut(GameObject parent){
		GameObject temp = Instantiate(soldOut) as GameObject;
		temp.transform.parent = parent.transform;
		temp.transform.position = parent.transform.position;
	}

	//     FUNCIONES DE BOTONES DE NAVEGACION (FLECHAS IZQ-DER)

	public void ammo_prev()
	{
		// Wraps below zero to the last type, so with three types 0 goes to 2.
		selectedAmmoType--;
		if (selectedAmmoType < 0)
			selectedAmmoType = ammoTypes-1;

		setAmmoItems();
	}

	public void ammo_next()
	{
		selectedAmmoType++;
		if (selectedAmmoType >= ammoTypes)
			selectedAmmoType = 0;

		setAmmoItems();
	}

	/// <summary>
	/// Consumables always use the level-0 record of their type. A slot turns on only when its price
	/// is nonzero, the player can pay it and the stock is below its max.
	/// </summary>
	private void setComsumables()
	{
		for (int i = 0; i < consumableItems.Length; i++)
		{
			Sprite img = null;
			int price = 0;
			Item itemInfo = new Item ();
			// Starting value for the switch below; indexes 0 to 4 replace it.
			itemType type = itemType.pistol;
			switch (i)
			{
				case 0:
					itemInfo = ShopItems.instance.getShopItem(itemType.shotgunConsume, 0);
					type = itemType.shotgunConsume;
					break;
				case 1:
					itemInfo = ShopItems.instance.getShopItem(itemType.laserConsume, 0);
					type = itemType.laserConsume;
					break;
				case 2:
					itemInfo = ShopItems.instance.getShopItem(itemType.bombConsume, 0);
					type = itemType.bombConsume;
					break;
				case 3:
					itemInfo = ShopItems.instance.getShopItem(itemType.shieldConsume, 0);
					type = itemType.shieldConsume;
                    break;
				case 4:
                    itemInfo = ShopItems.instance.getShopItem(itemType.timerConsume, 0);
                    type = itemType.timerConsume;
					break;
			}

			if (itemInfo.itemImage != null)
			{
				img = itemInfo.itemImage;
				price = itemInfo.coinPrice;
			}

			consumableItems[i].itemImage.sprite = img;
			consumableItems[i].itemImage.SetNativeSize ();
			consumableItems[i].itemPrice.text = price.ToString();
			if (itemInfo.coinPrice > Unibiller.GetCurrencyBalance("Coins") || itemInfo.coinPrice == 0)
			{
				consumableItems[i].itemButton.interactable = false;
			}
			else
			{
				consumableItems[i].itemButton.interactable = true;
				bool doable = false;

				// doable is true when the current stock has reached its max, so there is nothing
				// to buy and the slot shows sold out.
				switch (type) 
				{
					case itemType.shotgunConsume:
						if (CurrentStats.instance.currentShotgunQuantity >= CurrentStats.instance.maxShotgunQuantity)
						{
							doable = true;
						}
						break;
					case itemType.laserConsume:
						if (CurrentStats.instance.currentLaserQuantity >= CurrentStats.instance.maxLaserQuantity)
						{
							doable = true;
						}
						break;
					case itemType.bombConsume:
						if (CurrentStats.instance.currentBombQuantity >= CurrentStats.instance.maxBombQuantity)
						{
							doable = true;
						}
						break;
                    case itemType.shieldConsume:
                        if (CurrentStats.instance.currentShieldQuantity >= CurrentStats.instance.maxShieldQuantity)
                        {
                            doable = true;
							print(CurrentStats.instance.currentShieldQuantity);
							print(CurrentStats.instance.maxShieldQuantity);
							print(doable);

                        }
                        break;
                    case itemType.timerConsume:
                        if (CurrentStats.instance.currentTimerQuantity >= CurrentStats.instance.maxTimerQuantity)
                        {
                            doable = true;

                        }
                        break;
				}
				
				if (doable == true) 
				{
					consumableItems[i].itemButton.interactable = false;
					if (consumableItems[i].soldOut == false)
					{
						consumableItems[i].soldOut = true;
						setSoldOut(consumableItems[i].itemButton.gameObject);
					}
				} 
				else 
				{
					// Unlike the other sections, this one clears soldOut and removes the marker
					// once the stock drops below its max again.
					consumableItems [i].itemButton.interactable = true;
					if (consumableItems [i].soldOut == true)
					{
						consumableItems [i].soldOut = false;
						// setSoldOut parents the marker last, so the last child is taken as the
						// marker. It is removed only when the button has at least three children.
						if (consumableItems [i].itemButton.gameObject.transform.childCount >= 3) 
						{
							Destroy (consumableItems [i].itemButton.gameObject.transform.GetChild (consumableItems [i].itemButton.gameObject.transform.childCount - 1).gameObject);
						}
					}
				}

			}
		}
	}

    /// <summary>
    /// Button index to type follows setDmgItems' order: index 3 is shield and 4 is timer.
    /// </summary>
    public void buyItem(int i)
    {

        itemType type = itemType.pistol;
        switch (i)
        {
            case 0:
                type = itemType.pistol;
                break;
            case 1:
                type = itemType.shotgun;
                break;
            case 2:
                type = itemType.laser;
                break;
            case 3:
                type = itemType.shield;
                break;
            case 4:
                type = itemType.timer;
                break;

            default:
                break;
        }

        selectedItemType = type;
        // Uses the same next-level lookup as setDmgItems, so the popup shows the record whose
        // price the button displayed.
        selectedItem = ShopItems.instance.getShopItem(selectedItemType, checkItemLevel(selectedItemType) + 1);
        buyUpgade(selectedItem);
    }

    public void buyConsumableItem(int i)
    {
        itemType type = itemType.pistol;
        switch (i)
        {
            case 0:
                type = itemType.shotgunConsume;
                break;
            case 1:
                type = itemType.laserConsume;
                break;
            case 2:
                type = itemType.bombConsume;
                break;
            case 3:
                type = itemType.shieldConsume;
                break;
            case 4:
                type = itemType.timerConsume;
                break;
        }

        selectedItemType = type;
        // Uses level 0, matching setComsumables.
        selectedItem = ShopItems.instance.getShopItem(selectedItemType, 0);
        buyUpgade(selectedItem);
    }

    public void buyExtraSlot()
    {
        itemType type = itemType.slotSpace;

        selectedItemType = type;
        // Uses the slot above the current count, as in setExtraSlot.
        selectedItem = ShopItems.instance.getShopItem(selectedItemType, CurrentStats.instance.currentSlots + 1);
        buyUpgade(selectedItem);
    }


    /// <summary>
    /// Only fills in and shows the confirm popup; nothing is bought until confirmBuy runs.
    /// </summary>
    private void buyUpgade(Item item)
    {
        confirmPopUp.confirmPanel.SetActive(true);
        confirmPopUp.image.sprite = item.itemImage;
        confirmPopUp.image.SetNativeSize();
        confirmPopUp.description.text = item.description;
    }

    public void buyAmmo(int lvl)
    {
        // The ammo types follow shotgunAmmo in itemType in the order of selectedAmmoType.
        selectedItemType = itemType.shotgunAmmo + selectedAmmoType;
        selectedItem = ShopItems.instance.getShopItem(selectedItemType, lvl);
        // The pack's amount becomes the quantity that confirmBuy passes to updateQuantity.
        selectedQuantity = selectedItem.amount;
        buyUpgade(selectedItem);
    }

    public void confirmBuy()
    {
        confirmPopUp.confirmPanel.SetActive(false);
        CurrentStats.instance.upgradeLevel(selectedItemType);
        CurrentStats.instance.updateQuantity(selectedItemType, selectedQuantity);
        CurrentStats.instance.addQuantity(selectedItemType);
        // Both currencies are debited by the item's two prices, in CurrentStats and in Unibiller.
        // A price left at its default of 0 debits nothing from that currency.
        CurrentStats.instance.currentCoins -= selectedItem.coinPrice;
        CurrentStats.instance.currentMomCoins -= selectedItem.realPrice;
        Unibiller.DebitBalance("Coins", selectedItem.coinPrice);
        Unibiller.DebitBalance("MOM Points", selectedItem.realPrice);
        // Saved before the refresh. Every section is then rebuilt so buttons, prices and sold-out
        // markers match the new levels and balances.
        CurrentStats.instance.saveCurrentStats();

        setDmgItems();
        setAmmoItems();
        setComsumables();
        setExtraSlot();


    }

    public void cancelBuy()
    {
        confirmPopUp.confirmPanel.SetActive(false);
    }

	public void setFront(GameObject go){

		// An index equal to childCount moves the object to the last sibling, and UI draws the last
		// sibling on top of the others.
		go.transform.SetSiblingIndex (go.transform.parent.childCount);

		setDmgItems();
		setAmmoItems();
		setComsumables();
		setExtraSlot();

	}

}
