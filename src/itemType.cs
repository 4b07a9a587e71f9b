/// <summary>
/// Every item the shop sells; the *Consume entries price one use of a power-up during a run.
/// </summary>
public enum itemType {
	pistol,
	shotgun,
	laser,
	bomb,
	shield,
	timer,
	heal,
	shotgunConsume,
	laserConsume,
	bombConsume,
	shieldConsume,
	timerConsume,
	shotgunAmmo,
	laserAmmo,
	bombAmmo,
	slotSpace
}
