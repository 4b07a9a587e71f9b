/*
 * Serializable store of weapon and power-up levels, current item quantities and coin balances;
 * every max quantity and the slot count start at 1, all other counts at zero.
 */
using UnityEngine;

[System.Serializable]
public class ItemProgress {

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
}
