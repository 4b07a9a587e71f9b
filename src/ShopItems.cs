/*
 * Holds the shop's item table, set in the Inspector, as entries that group per-level Item records
 * under one itemType, and answers lookups by type and level. Each getter scans every entry without
 * stopping, so when a type or level appears twice the last match wins. A lookup that finds nothing
 * returns null, an empty string, 0 or, for the float stats, 1. Four methods use only the first
 * record of a type instead of matching a level.
 */
using UnityEngine;

public class ShopItems : MonoBehaviour
{
	public static ShopItems instance;
    public DamageItem[] Items;

    [System.Serializable]
    public struct DamageItem
    {
        public string name;
        public itemType type;
        public Item[] item;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the record whose level field equals level, not the one at that array index, or null
    /// if none matches. ShopUI passes the current level + 1, so pistol level 2 fetches the level-3
    /// record.
    /// </summary>
    public Item getShopItem(itemType type, int level)
    {
		Item auxItem = null;

        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].type == type)
            {
                for (int j = 0; j < Items[i].item.Length; j++)
                {
                    if (Items[i].item[j].level == level)
                        auxItem = Items[i].item[j];
                }
            }
        }
        return auxItem;
    }

    /// <summary>
    /// Returns the matching entry's whole array, so callers see every level of that type, or null
    /// when no entry matches.
    /// </summary>
    public Item[] getAmmoItems(itemType type)
    {
        Item[] auxItem = null;

        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].type == type)
            {
                auxItem = Items[i].item;
            }
        }
        return auxItem;
    }

    public float getWeaponDamage(itemType type, int lvl)
    {
        // A missing type or level yields 1 rather than 0, and the cooldown, fire rate and duration
        // getters use the same default.
        float aux = 1;

        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].type == type)
            {
                for (int j = 0; j < Items[i].item.Length; j++)
                {
                    if (Items[i].item[j].level == lvl)
                        aux = Items[i].item[j].damage;
                }
            }
        }
        return aux;
    }

	public float getWeaponCooldown(itemType type, int lvl)
	{
		float aux = 1;

		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i].type == type)
			{
				for (int j = 0; j < Items[i].item.Length; j++)
				{
					if (Items[i].item[j].level == lvl)
						aux = Items[i].item[j].cooldown;
				}
			}
		}
		return aux;
	}

	public float getWeaponFireRate(itemType type, int lvl)
	{
		float aux = 1;

		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i].type == type)
			{
				for (int j = 0; j < Items[i].item.Length; j++)
				{
					if (Items[i].item[j].level == lvl)
						aux = Items[i].item[j].fireRate;
				}
			}
		}
		return aux;
	}

    public float getDuration(itemType type, int lvl)
    {
        float aux = 1;

        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].type == type)
            {
                for (int j = 0; j < Items[i].item.Length; j++)
                {
                    if (Items[i].item[j].level == lvl)
                        aux = Items[i].item[j].duration;
                }
            }
        }
        return aux;
    }

    /// <summary>
    /// Reads item[0], the first record in the type's array, whatever its level field holds.
    /// </summary>
    public int getPrice(itemType type){
		int price = 0;

		for (int i = 0; i < Items.Length; i++) 
		{
            if (Items[i].type == type)
            {
                price = Items[i].item[0].coinPrice;
            }
		}
		return price;
	}

	/// <summary>
	/// Item is a class, so writing through item[0] changes the shared record that getPrice and
	/// getShopItem later return.
	/// </summary>
	public void setPrice(itemType type, int price){
		for (int i = 0; i < Items.Length; i++) 
		{
            if (Items[i].type == type)
            {
                Items[i].item[0].coinPrice = price;
            }
		}
	}

	public int  getUpgradePrice(itemType type, int upgradeLevel){
		int price = 0;

		for (int i = 0; i < Items.Length; i++) 
		{
			if (Items[i].type == type)
			{
                for (int j = 0; j < Items[i].item.Length; j++)
                {
                    if (Items[i].item[j].level == upgradeLevel)
                        price = Items[i].item[j].coinPrice;
                }
			}
		}
		return price;
	}

	public Sprite getImage(itemType type)
	{
		Sprite itemImage = null;

		for (int i = 0; i < Items.Length; i++) 
		{
			if (Items[i].type == type)
			{
				itemImage = Items[i].item[0].itemImage;
			}
		}
		return itemImage;
	}

    public Sprite getImage(itemType type, int lvl)
    {
        Sprite itemImage = null;

        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].type == type)
            {
                for (int j = 0; j < Items[i].item.Length; j++)
                {
                    if (Items[i].item[j].level == lvl)
                        itemImage = Items[i].item[j].itemImage;
                }
            }
        }
        return itemImage;
    }

	public string getName(itemType type)
	{
		string itemName = string.Empty;

		for (int i = 0; i < Items.Length; i++) 
		{
			if (Items[i].type == type)
			{
				itemName = Items[i].name;
			}
		}
		return itemName;
	}

	public string getDescription(itemType type)
	{
		string itemDescription = string.Empty;

		for (int i = 0; i < Items.Length; i++) 
		{
			if (Items[i].type == type)
			{
				itemDescription = Items[i].item[0].description;
			}
		}
		return itemDescription;
	}

	/// <summary>
	/// Here level is an array index, not a match on the level field, so index 2 returns that record
	/// whatever its level holds. An index at or past the array's length gives an empty string.
	/// </summary>
	public string getLevelDescription(itemType type, int level){
		string itemDescription = string.Empty;

		for (int i = 0; i < Items.Length; i++) 
		{
			if ((Items [i].type == type) && (level < Items [i].item.Length))
			{
				itemDescription = Items [i].item [level].description;
			}
		}
		return itemDescription;


	}
}

/// <summary>
/// One level of one item. ShopUI treats a price of 0 as nothing left to buy: coinPrice for weapons
/// and consumables, realPrice for the extra slot.
/// </summary>
[System.Serializable]
public class Item
{
    public int level;
	public Sprite itemImage = null;
	public string description;
	public int coinPrice = 0;
	public int realPrice = 0;
	public float damage;
    public float duration = 0;
	public float cooldown;
	public float fireRate;
	public int amount;
}
