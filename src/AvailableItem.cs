/*
 * Fills an item slot at startup with a sprite from ShopItems, resized to native size, and the
 * price of the matching consumable. Shotgun and laser take the sprite for the player's current
 * level from CurrentStats, and the other three use level 0. Both ShopItems.instance and
 * CurrentStats.instance must exist before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvailableItem : MonoBehaviour {
	public itemType type;
	public Image img;
	public Text amount;
	public GameObject coin;
	public GameObject locked;
	
	// Use this for initialization
	void Start () {
		
		// Types outside these five leave the image and text as they were set in the scene.
		switch(type){
			case itemType.shotgun:
				Item aux = ShopItems.instance.getShopItem(type, CurrentStats.instance.shotgunLvl);
				img.sprite = aux.itemImage;
				img.SetNativeSize();
				amount.text = ShopItems.instance.getPrice(itemType.shotgunConsume).ToString();
				if(coin != null){
					coin.SetActive(true);
				}
				break;
			
			
			case itemType.laser:
				aux = ShopItems.instance.getShopItem(type, CurrentStats.instance.laserLvl);
				img.sprite = aux.itemImage;
				img.SetNativeSize();
				amount.text = ShopItems.instance.getPrice(itemType.laserConsume).ToString();
				if(coin != null){
					coin.SetActive(true);
				}
				break;
			
			
			case itemType.bomb:
				aux = ShopItems.instance.getShopItem(type, 0);
				img.sprite = aux.itemImage;
				img.SetNativeSize();
				amount.text = ShopItems.instance.getPrice(itemType.bombConsume).ToString();
				if(coin != null){
					coin.SetActive(true);
				}
				break;
			
			
			case itemType.shield:
				aux = ShopItems.instance.getShopItem(type, 0);
				img.sprite = aux.itemImage;
				img.SetNativeSize();
				amount.text = ShopItems.instance.getPrice(itemType.shieldConsume).ToString();
				if(coin != null){
					coin.SetActive(true);
				}
				break;
			
			case itemType.timer:
				aux = ShopItems.instance.getShopItem(type, 0);
				img.sprite = aux.itemImage;
				img.SetNativeSize();
				amount.text = ShopItems.instance.getPrice(itemType.timerConsume).ToString();
				if(coin != null){
					coin.SetActive(true);
				}
				break;
		}
		
		// The price text is parsed back into a number. A price of 0 or less, such as "0", tints
		// the image to 40% grey, while non-numeric text leaves the tint alone.
		int value = 0;
		if(int.TryParse(amount.text, out value)){
			if(value <= 0){
				img.color = new Color(0.4f,0.4f,0.4f,1f);
			}
		}
	}
}
