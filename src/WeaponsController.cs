/*
 * Runs the player's timed power-ups (shotgun, laser, their combined mode, shield, slowed time,
 * satellite) and the one-shot bomb and heal. Start reads the weapon levels from CurrentStats and
 * pulls damage, fire rate, duration and cooldown from ShopItems. Every activate method does
 * nothing while the game is paused. Otherwise it sets an active flag and a countdown and switches
 * flags on Controls or GameController. The paid items also deduct their price, grant that price as
 * experience and raise the next price. Update counts each active timer down by Time.deltaTime and
 * reverts the flags once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponsController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the other activate callers must not use it before this component has
	/// awoken.
	/// </summary>
	public static WeaponsController instance;

	public int currentGunLevel;
	public float gunDmg = 1;
	/// <summary>
	/// Set in Start to the reciprocal of the shop fire rate, so a rate of 4 gives 0.25.
	/// </summary>
	public float gunRecoil;

	public int currentShotgunLevel;
	public float shotgunDmg = 1;
	public float shotgunRecoil = 1;
	public float shotgunDuration = 10;
	public float shotgunCooldowm = 10;

	public int currentLaserLevel;
	public float laserDmg = 4;
	public float laserRecoil = 0.2f;
	public float laserDuration = 10;
	public float laserCooldown = 10;

	public float bombDmg = 100;
	public float bombRecoil = 5;
	public float maxBombCount = 3;

	public ShieldEffect shieldEffect;
	public float maxShieldCount = 1;
	public float shieldDuration = 10;
	public AudioClip shieldSound;

	public float maxTimeCount = 1;
	public float timeDuration = 10;
	public AudioClip timeSound;

	/// <summary>
	/// Added to a consumable's price after each purchase, so a price of 10 becomes 12 for the next
	/// buy.
	/// </summary>
	public int increasePerConsume = 2;

	public float satelliteDuration = 6;
	public int satelliteRequirement = 150;
	public AudioClip satelliteReady;
	public AudioClip satelliteFire;

	bool activeShotgun = false;
	bool activeLaser = false;
	/// <summary>
	/// Replaces both activeLaser and activeShotgun while set, so only its own timer runs in Update.
	/// </summary>
	bool activeLaserShotgun = false;
	bool activeBomb = false;
	bool activeShield = false;
	bool activeTime = false;
	bool activeSatellite;
	float currentShotgunDuration;
	float currentLaserDuration;
	/// <summary>
	/// Public so other classes can read or change the remaining combined time.
	/// </summary>
	public float currentLaserShotgunDuration{ get; set;}
	float currentShieldDuration;
	float currentTimeduration;
	float currentSatelliteDuration;

	/// <summary>
	/// Set by activateHeal and never cleared in this class.
	/// </summary>
	public bool recentHeal{ get; set;}

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// Start depends on CurrentStats and ShopItems already holding their instances.
		currentGunLevel = CurrentStats.instance.pistolLvl;
		currentShotgunLevel = CurrentStats.instance.shotgunLvl;
		currentLaserLevel = CurrentStats.instance.laserLvl;

		gunDmg = ShopItems.instance.getWeaponDamage(itemType.pistol, currentGunLevel);
		gunRecoil = 1/ShopItems.instance.getWeaponFireRate(itemType.pistol, currentGunLevel);

		shotgunDmg = ShopItems.instance.getWeaponDamage(itemType.shotgun, currentShotgunLevel);
		shotgunRecoil = 1/ShopItems.instance.getWeaponFireRate(itemType.shotgun, currentShotgunLevel);	
		shotgunDuration = ShopItems.instance.getDuration(itemType.shotgun, currentShotgunLevel);
		shotgunCooldowm = ShopItems.instance.getWeaponCooldown(itemType.shotgun, currentShotgunLevel);

		laserDmg = ShopItems.instance.getWeaponDamage(itemType.laser, currentLaserLevel);
		laserRecoil = 1/ShopItems.instance.getWeaponFireRate(itemType.laser, currentLaserLevel);
		laserDuration = ShopItems.instance.getDuration(itemType.laser, currentLaserLevel);
		laserCooldown = ShopItems.instance.getWeaponCooldown(itemType.laser, currentLaserLevel);

		shieldDuration = ShopItems.instance.getDuration(itemType.shield, CurrentStats.instance.shieldLevel);
		timeDuration = ShopItems.instance.getDuration(itemType.timer, CurrentStats.instance.timerLevel);
	}
	
	public void activateShotgun(){
		if(GameController.instance.pause)
			return;
		activeShotgun = true;
		currentShotgunDuration = shotgunDuration;
		Controls.instance.shotgun = true;
		Controls.instance.gun = false;
		
		// A laser that is already running turns this into the combined mode instead of a plain
		// shotgun.
		if(activeLaser)
			activateLaserShotgun();
		else
			UIController.instance.showFeedback("Shotgun\nActive!",Color.yellow);

		// Charged after activation, with no coin check in this method.
		int price = ShopItems.instance.getPrice(itemType.shotgunConsume);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		ShopItems.instance.setPrice(itemType.shotgunConsume, price+increasePerConsume);

		LeaderboardController.instance.unlockAchievement(6);
	}

	public void activateLaser(){
		if(GameController.instance.pause)
			return;
		activeLaser = true;
		currentLaserDuration = laserDuration;
		Controls.instance.laser = true;
		Controls.instance.gun = false;
		
		if(activeShotgun)
			activateLaserShotgun();
		else
			UIController.instance.showFeedback("Laser\nengaged!",Color.yellow);

		int price = ShopItems.instance.getPrice(itemType.laserConsume);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		ShopItems.instance.setPrice(itemType.laserConsume, price+increasePerConsume);

		LeaderboardController.instance.unlockAchievement(7);
	}

    /// <summary>
    /// Clearing both single flags stops their timers in Update, while Controls.shotgun and
    /// Controls.laser stay true until the combined timer ends. The duration is a quarter of the two
    /// remaining times, so 6 laser seconds plus 10 shotgun seconds gives 4.
    /// </summary>
    private void activateLaserShotgun() {
		if(GameController.instance.pause)
			return;
		activeLaser = false;
		activeShotgun = false;
		activeLaserShotgun = true;
		currentLaserShotgunDuration = (currentLaserDuration + currentShotgunDuration)/4;
		UIController.instance.laserShotgunActivated();
		UIController.instance.showFeedback("Hypergun\nonline!",new Color(1,.5f,.5f));

		LeaderboardController.instance.unlockAchievement(0);
    }

    public void activateBomb() {
		if(GameController.instance.pause)
			return;
		EnemySpawnHandler.instance.DamageAllEnemies(bombDmg);

		// The explosion is centred 10 units ahead of the camera's new z position, on the x=0, y=0
		// axis.
		Vector3 explodePos = new Vector3(0,0,GameController.instance.newCamPos.z+10);
		ExplosionsParticlePool.instance.activateExplosion(explodePos);
		CameraController.controller.activateShake (.5f,.3f,false);


		int price = ShopItems.instance.getPrice(itemType.bombConsume);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		ShopItems.instance.setPrice(itemType.bombConsume, price+increasePerConsume);
		UIController.instance.showFeedback("BOOOM!!!",new Color(1,0.5f,0),true);

		LeaderboardController.instance.unlockAchievement(8);
    }	

	public void activateShield(){
		if(GameController.instance.pause)
			return;
		activeShield = true;
        // The player stays invulnerable until the shield countdown in Update reaches zero.
        GameController.instance.invulnerable = true;
		currentShieldDuration = shieldDuration;
		shieldEffect.gameObject.SetActive(true);
		
		int price = ShopItems.instance.getPrice(itemType.shieldConsume);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		ShopItems.instance.setPrice(itemType.shieldConsume, price+increasePerConsume);

		UIController.instance.showFeedback("SHIELD!",new Color(0.8f,0.8f,1f));

		if(shieldSound != null)
			AudioSource.PlayClipAtPoint(shieldSound, GameController.instance.camera.transform.position);

			// This runs whether or not the shield sound played.
			LeaderboardController.instance.unlockAchievement(9);
	}

	public void activateTime(){
		if(GameController.instance.pause)
			return;
		activeTime = true;
		currentTimeduration = timeDuration;
		// The slowdown itself happens in Update, which forces timeScale to 0.5 while activeTime is
		// set.
		GameController.instance.timeStopped = true;
		
		int price = ShopItems.instance.getPrice(itemType.timerConsume);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		ShopItems.instance.setPrice(itemType.timerConsume, price+increasePerConsume);
		UIController.instance.showFeedback("SLOW TIME!",new Color(0.8f,0.8f,1f));

		if(timeSound != null)
			AudioSource.PlayClipAtPoint(timeSound, GameController.instance.camera.transform.position);
	
		LeaderboardController.instance.unlockAchievement(10);
	}

	public void activateHeal(){
		if(GameController.instance.pause)
			return;
		// At full health the heal is refused and nothing is charged.
		if(GameController.instance.currentHealth >= GameController.instance.maxHealth)
			return;

		recentHeal = true;
		LeaderboardController.instance.unlockAchievement(16);

		// The ratio is checked before health is reset, so it sees the health before the heal. The
		// float casts keep it fractional, so 9 of 100 gives 0.09 and unlocks achievement 23.
		if(((float)GameController.instance.currentHealth/(float)GameController.instance.maxHealth) < 0.1f)
		LeaderboardController.instance.unlockAchievement(23);

		int price = ShopItems.instance.getPrice(itemType.heal);
		GameController.instance.removeCoin(price);
		GameController.instance.addExperience(price, 1);
		GameController.instance.currentHealth = GameController.instance.maxHealth;

		// A fraction of 1 shows a full bar.
		UIController.instance.setHealthBar(1);

		ShopItems.instance.setPrice(itemType.heal, price+increasePerConsume);
		UIController.instance.showFeedback("HEALED!",new Color(.2f,1,0.2f));
	}

	/// <summary>
	/// Unlike the other power-ups, this charges no coins. Its beam is placed 10 units forward of
	/// the camera.
	/// </summary>
	public void activateSatellite(){
		if(GameController.instance.pause)
			return;
		currentSatelliteDuration = satelliteDuration;
		activeSatellite = true;
		Controls.instance.satellite = true;
		Controls.instance.gun = false;
		

		Controls.instance.sateliteLaser.SetActive(true);
		Controls.instance.sateliteLaser.transform.position = GameController.instance.camera.transform.position + Vector3.forward*10;

		
		AudioSource.PlayClipAtPoint(satelliteFire, GameController.instance.camera.transform.position);
		LeaderboardController.instance.unlockAchievement(1);
	}

	/// <summary>
	/// This has no pause check and only triggers the shield effect's spike.
	/// </summary>
	public void burstShield(){
		shieldEffect.shieldSpike();
	}
	
	// Update is called once per frame
	void Update () {
		// While paused, every timer is frozen.
		if(GameController.instance.pause)
			return;
		if(activeSatellite){
			currentSatelliteDuration-=Time.deltaTime;
			if(currentSatelliteDuration <= 0){
				activeSatellite = false;
				UIController.instance.updateSatelliteBar(0);
				// Expiry also zeroes GameController's satelliteResetCount.
				GameController.instance.satelliteResetCount = 0;
			}else{
				// Shows the remaining fraction, so 3 of 6 seconds draws a half bar.
				UIController.instance.updateSatelliteBar(currentSatelliteDuration/satelliteDuration);
			}

		}
		if(activeShotgun){
			currentShotgunDuration -= Time.deltaTime;
			// On expiry the player returns to the default gun.
			if(currentShotgunDuration <= 0){
				Controls.instance.shotgun = false;
				Controls.instance.gun = true;
				activeShotgun = false;
			}
		}

		if(activeLaser){
			currentLaserDuration -= Time.deltaTime;
			if(currentLaserDuration <= 0){
				Controls.instance.laser = false;
				// The laser also clears the firing flag, so a beam that is still being fired
				// stops.
				Controls.instance.immaFirinMahLazer = false;
				Controls.instance.gun = true;
				activeLaser = false;
			}
		}

		if(activeLaserShotgun){
			currentLaserShotgunDuration -= Time.deltaTime;
			// The combined timer reverts both weapon flags at once.
			if(currentLaserShotgunDuration <= 0){
				Controls.instance.shotgun = false;
				Controls.instance.laser = false;
				Controls.instance.immaFirinMahLazer = false;
				Controls.instance.gun = true;
				activeLaserShotgun = false;
			}
		}

		if(activeShield){
			currentShieldDuration -= Time.deltaTime;
			if(currentShieldDuration <= 0){
				// Ending the shield removes invulnerability and hides the effect object.
				GameController.instance.invulnerable = false;
				shieldEffect.gameObject.SetActive(false);
				activeShield = false;
			}
		}

		if(activeTime){
			Time.timeScale = 0.5f;
			// Because Time.deltaTime is scaled by timeScale, a timeDuration of 10 takes about 20
			// real seconds to count down.
			currentTimeduration -= Time.deltaTime;
			if(currentTimeduration <= 0){
				// On expiry, normal speed is restored and timeStopped is cleared.
				Time.timeScale = 1f;
				GameController.instance.timeStopped = false;
			}
		}
	}
}
