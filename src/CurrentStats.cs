using UnityEngine;

/// <summary>
/// The player's item levels and stock, copied from the saved ItemProgress when the scene starts and
/// written back by saveCurrentStats.
/// </summary>
public class CurrentStats : MonoBehaviour {

	public static CurrentStats instance;

	public int pistolLvl;
	public int shotgunLvl;
	public int laserLvl;
	public int bombLvl;
	public int shieldLevel;
	public int timerLevel;

	public int currentShotgunQuantity;
	public int currentLaserQuantity;
	public int currentBombQuantity;
	public int currentShieldQuantity;
	public int currentTimerQuantity;

	public int currentCoins;
	public int currentMomCoins;

	public int maxShotgunQuantity = 1;
	public int maxLaserQuantity = 1;
	public int maxBombQuantity = 1;
	public int maxShieldQuantity = 1;
	public int maxTimerQuantity = 1;

	public int currentSlots = 1;

	void Awake(){
		instance = this;
		JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(ProgressController.instance.currentGeneralProgress.itemProgress), this);
	}

	/// <summary>
	/// One level more for a weapon or item; slotSpace gives one more slot.
	/// </summary>
	public void upgradeLevel(itemType type){
		switch(type){
			case itemType.pistol:
				pistolLvl++;
				break;
			case itemType.shotgun:
				shotgunLvl++;
				break;
			case itemType.laser:
				laserLvl++;
				break;
			case itemType.bomb:
				bombLvl++;
				break;
			case itemType.shield:
				shieldLevel++;
				break;
			case itemType.timer:
				timerLevel++;
				break;
			case itemType.slotSpace:
				currentSlots++;
				break;
		}
	}

	/// <summary>
	/// An ammo pack sets its weapon's maximum quantity to n.
	/// </summary>
	public void updateQuantity(itemType type, int n){
		switch(type){
			case itemType.shotgunAmmo:
				maxShotgunQuantity = n;
				break;
			case itemType.laserAmmo:
				maxLaserQuantity = n;
				break;
			case itemType.bombAmmo:
				maxBombQuantity = n;
				break;
		}
	}

	/// <summary>
	/// A consumable bought: one more in stock.
	/// </summary>
	public void addQuantity(itemType type){
		switch(type){
			case itemType.shotgunConsume:
				currentShotgunQuantity++;
				break;
			case itemType.laserConsume:
				currentLaserQuantity++;
				break;
			case itemType.bombConsume:
				currentBombQuantity++;
				break;
			case itemType.shieldConsume:
				currentShieldQuantity++;
				break;
			case itemType.timerConsume:
				currentTimerQuantity++;
				break;
		}
	}

	/// <summary>
	/// Copies the stats back into the progress and saves it.
	/// </summary>
	public void saveCurrentStats(){
		GeneralProgress progress = ProgressController.instance.currentGeneralProgress;
		JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(this), progress.itemProgress);
		ProgressController.instance.save(progress);
	}
}
