/*
 * Plays the Game scene with spawning off and checks each weapon and power-up: pistol taps, shotgun
 * and laser slots, their combined hypergun, bomb, shield, heal, slow time, satellite beam, slot
 * cooldowns and pause. Game seeds coins and slot count, and Foe places a pooled enemy at a set
 * distance in front of the camera with chosen health. TapOn or Host.Press aim at an enemy's screen
 * position, and results are read from GameController, Controls weapon flags, enemy health and the
 * particle pools.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponsTests : Fixture
{
	static GameController Gc { get { return GameController.instance; } }
	static Controls Ctl { get { return Controls.instance; } }
	static WeaponsController Wc { get { return WeaponsController.instance; } }

	/// <summary>
	/// Coins are credited before loading, currentSlots is set after the first frame, and the
	/// spawner is disabled so only enemies placed by Foe exist.
	/// </summary>
	static void Game(int coins, int slots = 1)
	{
		Unibiller.CreditBalance("Coins", coins);
		Application.LoadLevel("Game");
		Host.Frame();
		CurrentStats.instance.currentSlots = slots;
		EnemySpawnHandler.instance.enabled = false;
		Host.Wait(1);
	}

	/// <summary>
	/// Sets both MaxHealth and current health so health-bar fractions start from a known whole; z
	/// is the distance ahead of the camera along world z.
	/// </summary>
	static Enemy Foe(float z, float health)
	{
		GameObject go = EnemyPool.instance.getAvailableEnemy(0);
		go.SetActive(true);
		go.transform.position = Camera.main.transform.position + new Vector3(0, 0, z);
		Enemy e = go.GetComponent<Enemy>();
		e.MaxHealth = e.m_CurrentHealth = health;
		return e;
	}

	static Vector3 At(Component c) { return Camera.main.WorldToScreenPoint(c.transform.position); }

	static void TapOn(Component c) { Vector3 p = At(c); Host.Tap(p.x, p.y); }

	static GameObject[] Live(Component pool)
	{
		// Active children of a pool, with no name filter.
		return Enumerable.Range(0, pool.transform.childCount).Select(i => pool.transform.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
	}

	[Fact]
	public void PistolTapHitsEnemy()
	{
		Game(0);
		Enemy e = Foe(5, 3);
		TapOn(e);
		// One pistol tap does 1 damage, 3 to 2, giving a bar at 2/3, one hit particle near the
		// enemy and one damage number reading 1.
		Assert.Equal(2, e.m_CurrentHealth);
		Assert.True(e.healthBar.gameObject.activeSelf);
		Assert.Equal(2f / 3, e.healthBar.HealthBarImage.fillAmount, 3);
		GameObject hit = Assert.Single(Live(ShotsParticlePool.instance));
		Assert.True(Vector3.Distance(hit.transform.position, e.transform.position) < 0.8f);
		Assert.Equal("1", Assert.Single(Object.FindObjectsOfType<DamageNumbers>()).number.text);
		Assert.Empty(Host.errors);
	}

	/// <summary>The slot buys the shotgun; a pellet that misses does not stop the later ones (slip 7).</summary>
	[Fact]
	public void ShotgunVolleyCastsEveryPellet()
	{
		Game(100);
		Assert.True(Host.Click("Slot0"));
		// Slot0 costs 20 of the 100 coins and switches the weapon flags from gun to shotgun.
		Assert.Equal(80, Gc.coins);
		Assert.True(Ctl.shotgun);
		Assert.False(Ctl.gun);
		Enemy e = Foe(5, 1000);
		// Fixing the seed makes the pellet spread, and so the damage range, repeatable.
		Random.seed = 1;
		for (int i = 0; i < 5; i++) { TapOn(e); Host.Wait(0.7f); }
		Assert.InRange(1000 - e.m_CurrentHealth, 9, 40);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LaserFiresWhileHeld()
	{
		Game(100, 2);
		Enemy e = Foe(5, 100);
		Assert.True(Host.Click("Slot1"));
		Assert.True(Ctl.laser);
		Vector3 p = At(e);
		Host.Press(p.x, p.y);
		Host.Wait(1);
		Host.Release();
		// Damage divided by laserDmg gives the shots fired in the held second, which must be 1 /
		// laserRecoil within one; for example laserRecoil 0.1 allows 9 to 11 shots.
		float shots = (100 - e.m_CurrentHealth) / Wc.laserDmg;
		Assert.InRange(shots, 1 / Wc.laserRecoil - 1, 1 / Wc.laserRecoil + 1);
		// After release no further damage is done.
		float left = e.m_CurrentHealth;
		Host.Wait(1);
		Assert.Equal(left, e.m_CurrentHealth);
		Assert.Empty(Host.errors);
	}

	/// <summary>Shotgun plus laser: both slots run the hypergun's time; a volley into empty sky still shakes (slip 7).</summary>
	[Fact]
	public void HypergunSharesSlotsAndShakes()
	{
		Game(100, 3);
		Host.Click("Slot0");
		Host.Click("Slot1");
		Assert.True(Ctl.shotgun && Ctl.laser);
		Host.Press(400, 470);
		Assert.True(CameraController.controller.shakeCameraEffect);
		Host.Release();
		// After 5.2 s both cooldown images are nearly empty and the flags fall back to the pistol.
		Host.Wait(5.2f);
		ButtonCooldown[] s = UIController.instance.slots;
		Assert.InRange(s[0].cooldownImage.fillAmount, 0f, 0.05f);
		Assert.InRange(s[1].cooldownImage.fillAmount, 0f, 0.05f);
		Assert.False(Ctl.shotgun || Ctl.laser);
		Assert.True(Ctl.gun);
		Assert.Empty(Host.errors);
	}

	/// <summary>An affordable consumable hypergun slot skips its cooldown, locks while coins are short and comes back with them.</summary>
	[Fact]
	public void ConsumableHypergunSlotFollowsTheCoins()
	{
		Game(100, 3);
		ButtonCooldown slot = UIController.instance.slots[0];
		// setConsumable(true) makes slot 0's availability follow the coin balance.
		slot.setConsumable(true);
		Host.Click("Slot0");
		Host.Click("Slot1");
		Host.Wait(5.2f);
		Assert.True(slot.button.interactable);
		// Removing 40 coins locks the slot and adding them back unlocks it; each change is checked
		// only after a frame has run.
		Gc.removeCoin(40);
		Host.Frame();
		Assert.False(slot.button.interactable);
		Gc.addCoin(40);
		Host.Frame();
		Assert.True(slot.button.interactable);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BombClearsEnemies()
	{
		Game(100, 3);
		Foe(5, 3);
		Foe(8, 3);
		Assert.True(Host.Click("Slot2"));
		Assert.True(EnemyPool.instance.checkAllDead());
		Assert.Single(Live(ExplosionsParticlePool.instance));
		// 100 − 30 + 2 × 10 = 90 coins after the bomb kills both enemies.
		Assert.Equal(100 - 30 + 2 * 10, Gc.coins);
		Assert.Equal(30 + 2 * 5, Gc.experience);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShieldAbsorbsBulletUntilItRunsOut()
	{
		Game(100, 6);
		EnemyShoot gun = EnemyPool.instance.getAvailableShooter(0).GetComponent<EnemyShoot>();
		Assert.True(Host.Click("Slot3"));
		// The shield costs 35 of the 100 coins.
		Assert.Equal(65, Gc.coins);
		Assert.Equal("SHIELD!", UIController.instance.feedbackText.text);
		Assert.Contains("sound shield", output.ToString());
		// A bullet during the shield leaves health at 100 and the overlay alpha at 0.2. Seven
		// seconds later the shield has expired, so the next bullet takes 10.
		gun.fire(Camera.main.transform.position);
		Host.Wait(2);
		Assert.Equal(100, Gc.currentHealth);
		Assert.Equal(0.2f, Wc.shieldEffect.GetComponent<Image>().color.a, 3);
		Host.Wait(7);
		gun.fire(Camera.main.transform.position);
		Host.Wait(1);
		Assert.Equal(90, Gc.currentHealth);
		Assert.Equal(0.9f, UIController.instance.healthBar.fillAmount, 3);
		Assert.False(Wc.shieldEffect.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HealRestoresHealthOnlyWhenHurt()
	{
		Game(100, 6);
		// At full health the heal slot refuses the click.
		Assert.False(Host.Click("Slot5"));
		Gc.takeDamage(40, false);
		Assert.Equal(0.6f, UIController.instance.healthBar.fillAmount, 3);
		Host.Frame();
		Assert.True(Host.Click("Slot5"));
		Assert.Equal(100, Gc.currentHealth);
		Assert.Equal(1f, UIController.instance.healthBar.fillAmount);
		// Healing costs 30, after which its price rises to 32.
		Assert.Equal(70, Gc.coins);
		Assert.Equal(32, ShopItems.instance.getPrice(itemType.heal));
		Assert.Empty(Host.errors);
	}

	/// <summary>Slow time halves the time scale for its duration, charged through timerConsume (slip 6).</summary>
	[Fact]
	public void SlowTimeChargesConsumeEntry()
	{
		Game(100, 6);
		Assert.True(Host.Click("Slot4"));
		Assert.Contains("sound slowTime", output.ToString());
		Host.Frame();
		Assert.Equal(0.5f, Time.timeScale);
		// Slow time costs 40 and its consume price then rises to 42, while the timer upgrade entry
		// reads 0.
		Assert.Equal(60, Gc.coins);
		Assert.Equal(42, ShopItems.instance.getPrice(itemType.timerConsume));
		Assert.Equal(0, ShopItems.instance.getPrice(itemType.timer));
		// The scale stays 0.5 past 15 s and is back to 1 by 16.5 s.
		Host.Wait(15);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Wait(1.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Gc.timeStopped);
		Assert.Empty(Host.errors);
	}

	/// <summary>The button opens at the requirement; the beam follows the pointer's hit, then the pistol is back.</summary>
	[Fact]
	public void SatelliteBeamFollowsPointer()
	{
		Game(0);
		// One point short of satelliteRequirement keeps the button locked; the last point unlocks
		// it, and the ready sound must be logged exactly once.
		Gc.addExperience(Wc.satelliteRequirement - 1, 1);
		Host.Frame();
		Assert.False(Host.Click("Satellite"));
		Gc.addExperience(1, 1);
		Host.Frame();
		Assert.True(Host.Click("Satellite"));
		Assert.Single(output.ToString().Split('\n'), l => l.Trim() == "sound satelliteReady");
		Assert.True(Ctl.satellite);
		Enemy e = Foe(5, 3);
		Vector3 p = At(e);
		Host.Press(p.x, p.y);
		Host.Release();
		// A press and release on the enemy moves the beam onto it.
		Assert.True(Vector3.Distance(Ctl.sateliteLaser.transform.position, e.transform.position) < 0.8f);
		Host.Wait(6.5f);
		Assert.False(Ctl.sateliteLaser.activeSelf);
		Assert.True(Ctl.gun && !Ctl.satellite);
		Assert.Equal(0, Gc.satelliteResetCount);
		Assert.Empty(Host.errors);
	}

	/// <summary>A slot is locked while used and cooling down, then usable only when its raised price is affordable.</summary>
	[Fact]
	public void SlotUsageCooldownAndPrice()
	{
		// 30 coins buy one shotgun at 20, leaving 10, short of the raised price of 22 until 12
		// more arrive.
		Game(30);
		ButtonCooldown slot = UIController.instance.slots[0];
		Assert.True(Host.Click("Slot0"));
		Assert.False(slot.button.interactable);
		Host.Wait(5);
		// Halfway through the cooldown the fill is about 0.5.
		Assert.Equal(0.5f, slot.cooldownImage.fillAmount, 1);
		Host.Wait(5.2f);
		Assert.Equal("22", slot.txt_lvl_amount.text);
		Assert.Equal(22, ShopItems.instance.getPrice(itemType.shotgunConsume));
		Assert.Equal(0.02f, slot.cooldownImage.fillAmount, 1);
		Host.Wait(10);
		Assert.False(slot.button.interactable);
		Gc.addCoin(12);
		Host.Frame();
		Assert.True(slot.button.interactable);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PauseFreezesPowerUpsAndTaps()
	{
		Game(100);
		Host.Click("Slot0");
		Enemy e = Foe(5, 3);
		// While paused for 12 s the shotgun does not expire and taps do no damage; once unpaused,
		// its remaining time runs out within 10 s.
		Gc.pause = true;
		Host.Wait(12);
		Assert.True(Ctl.shotgun);
		TapOn(e);
		Assert.Equal(3, e.m_CurrentHealth);
		Gc.pause = false;
		Host.Wait(10);
		Assert.False(Ctl.shotgun);
		Assert.True(Ctl.gun);
		Assert.Empty(Host.errors);
	}
}
