using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's screen: feedback text, health and satellite bars, and the power-up slots.
/// </summary>
public class UIController : MonoBehaviour {

	public static UIController instance;

	public Text feedbackText;
	public float feedbackTime = 1.5f;
	public Image healthBar;
	public Image satelliteBar;
	public Button satelliteButton;
	public ButtonCooldown[] slots;
	public itemType[] items;

	float feedbackTimer;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Slot i gets items[i] while i is below the player's slot count; the rest stay empty.
	/// </summary>
	void Start(){
		for(int i = 0; i < slots.Length; i++){
			if(i < CurrentStats.instance.currentSlots && i < items.Length){
				setSlot(slots[i], items[i]);
			}else{
				slots[i].reset();
			}
		}
	}

	/// <summary>
	/// The slot's own usage() is wired before the power-up, so the hypergun's temporary times set
	/// from the power-up come after it.
	/// </summary>
	void setSlot(ButtonCooldown slot, itemType type){
		itemType consume = type;
		int level = 0;
		slot.button.onClick.AddListener(slot.usage);

		switch(type){
			case itemType.shotgun:
				consume = itemType.shotgunConsume;
				level = CurrentStats.instance.shotgunLvl;
				slot.setShotgun();
				slot.button.onClick.AddListener(WeaponsController.instance.activateShotgun);
				break;
			case itemType.laser:
				consume = itemType.laserConsume;
				level = CurrentStats.instance.laserLvl;
				slot.setLaser();
				slot.button.onClick.AddListener(WeaponsController.instance.activateLaser);
				break;
			case itemType.bomb:
				consume = itemType.bombConsume;
				level = CurrentStats.instance.bombLvl;
				slot.button.onClick.AddListener(WeaponsController.instance.activateBomb);
				break;
			case itemType.shield:
				consume = itemType.shieldConsume;
				level = CurrentStats.instance.shieldLevel;
				slot.button.onClick.AddListener(WeaponsController.instance.activateShield);
				break;
			case itemType.timer:
				consume = itemType.timerConsume;
				level = CurrentStats.instance.timerLevel;
				slot.button.onClick.AddListener(WeaponsController.instance.activateTime);
				break;
			case itemType.heal:
				slot.setHeal();
				slot.button.onClick.AddListener(WeaponsController.instance.activateHeal);
				break;
		}

		// setImage resets the amount, so the price is set after it.
		slot.setImage(ShopItems.instance.getImage(type));
		slot.setAmount(ShopItems.instance.getPrice(consume));
		slot.setUsageTime(ShopItems.instance.getDuration(type, level));
		slot.setCooldownTime(ShopItems.instance.getWeaponCooldown(type, level));
	}

	void Update(){
		if(feedbackTimer > 0){
			feedbackTimer -= Time.deltaTime;
			if(feedbackTimer <= 0){
				feedbackText.gameObject.SetActive(false);
			}
		}

		bool satelliteReady = GameController.instance.satelliteResetCount >= WeaponsController.instance.satelliteRequirement && !Controls.instance.satellite;
		if(satelliteReady && !satelliteButton.interactable){
			AudioSource.PlayClipAtPoint(WeaponsController.instance.satelliteReady, GameController.instance.camera.transform.position);
		}
		satelliteButton.interactable = satelliteReady;
	}

	/// <summary>
	/// Shows text in colour for feedbackTime seconds; big shows it half as large again.
	/// </summary>
	public void showFeedback(string text, Color color, bool big = false){
		feedbackText.text = text;
		feedbackText.color = color;
		feedbackText.gameObject.SetActive(true);
		feedbackText.transform.localScale = Vector3.one * (big ? 1.5f : 1);
		feedbackTimer = feedbackTime;
	}

	public void setHealthBar(float fill){
		healthBar.fillAmount = fill;
	}

	public void updateSatelliteBar(float fill){
		satelliteBar.fillAmount = fill;
	}

	/// <summary>
	/// The shotgun and laser slots take the hypergun's usage time and their own cooldowns.
	/// </summary>
	public void laserShotgunActivated(){
		for(int i = 0; i < slots.Length; i++){
			if(slots[i].checkShotgun()){
				slots[i].setTemporaryUsageCooldown(WeaponsController.instance.currentLaserShotgunDuration, WeaponsController.instance.shotgunCooldowm);
			}
			if(slots[i].checkLaser()){
				slots[i].setTemporaryUsageCooldown(WeaponsController.instance.currentLaserShotgunDuration, WeaponsController.instance.laserCooldown);
			}
		}
	}
}
