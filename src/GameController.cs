using UnityEngine;

/// <summary>
/// The run: starts a level once the segments are loaded, spawns for levelDuration seconds, moves
/// on to the next segment when every enemy is dead and ends the run at zero health.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;

	public Camera camera;
	public bool pause;
	public bool levelStarted;
	public bool gameEnded;
	public int currentLevel;
	public Vector3 newCamPos;

	public float baseDmg = 1;
	public int maxHealth = 100;
	public int currentHealth;
	public int coins;
	public int experience;
	public int kills;
	public int killCoins;
	public static int runs;

	public bool invulnerable;
	public bool timeStopped;
	public int satelliteResetCount;

	public float levelDuration = 20;
	public int bossEvery = 5;
	public float lifeScale = 1.2f;
	public float coinScale = 1.1f;
	public float expScale = 1.1f;

	float levelTimer;
	float startTime;

	void Awake(){
		instance = this;
		if(camera == null){
			camera = Camera.main;
		}
	}

	void Start(){
		coins = (int)Unibiller.GetCurrencyBalance("Coins");
		currentHealth = maxHealth;
		newCamPos = camera.transform.position;
		startTime = Time.time;
		runs++;
		AnalyticsController.analyticsStartGame();
	}

	void Update(){
		if(pause || gameEnded){
			return;
		}

		if(!levelStarted){
			if(ProceduralLevelCreation.instance.loadComplete){
				startLevel();
			}
			return;
		}

		if(levelTimer < levelDuration){
			levelTimer += Time.deltaTime;
			if(levelTimer >= levelDuration){
				setSpawning(false);
			}
		}else if(EnemySpawnHandler.instance.checkAllDead()){
			nextLevel();
		}
	}

	void startLevel(){
		levelStarted = true;
		levelTimer = 0;
		setSpawning(true);
		EnemySpawnHandler.instance.spawnBoss = currentLevel % bossEvery == bossEvery - 1;
	}

	void setSpawning(bool spawn){
		EnemySpawnHandler.instance.spawnStuff = spawn;
		EnemySpawnHandler.instance.spawnShooters = spawn;
		EnemySpawnHandler.instance.spawnKamikaze = spawn;
		EnemySpawnHandler.instance.spawnBoss = false;
	}

	/// <summary>
	/// Tougher, richer enemies, the oldest segment removed and the camera moved one segment on.
	/// </summary>
	void nextLevel(){
		currentLevel++;
		EnemySpawnHandler.instance.scaleAllEnemiesLife(lifeScale);
		EnemySpawnHandler.instance.scaleAllEnemiesCoins(coinScale);
		EnemySpawnHandler.instance.scaleAllEnemiesExp(expScale);

		float length = ProceduralLevelCreation.instance.getDistance();
		ProceduralLevelCreation.instance.removeProcedural();
		newCamPos += ProceduralLevelCreation.instance.direction * length;
		CameraController.controller.setPosition(newCamPos);

		startLevel();
	}

	/// <summary>
	/// While invulnerable the shield takes the hit unless ignoreShield.
	/// </summary>
	public void takeDamage(float dmg, bool ignoreShield){
		if(invulnerable && !ignoreShield){
			WeaponsController.instance.burstShield();
			return;
		}

		currentHealth -= (int)dmg;
		if(currentHealth <= 0){
			currentHealth = 0;
		}
		UIController.instance.setHealthBar((float)currentHealth / maxHealth);

		if(currentHealth == 0 && !gameEnded){
			endGame();
		}
	}

	void endGame(){
		gameEnded = true;
		setSpawning(false);
		EnemySpawnHandler.instance.DisableAllEnemies();

		GameProgress gameProgress = ProgressController.instance.currentGeneralProgress.gameProgress;
		gameProgress.highlestLevel = System.Math.Max(gameProgress.highlestLevel, currentLevel);
		gameProgress.highestExperience = System.Math.Max(gameProgress.highestExperience, experience);
		gameProgress.highestKills = System.Math.Max(gameProgress.highestKills, kills);
		ProgressController.instance.save(ProgressController.instance.currentGeneralProgress);

		float seconds = Time.time - startTime;
		AnalyticsController.analyticsGameOver(currentLevel, experience, gameProgress.highlestLevel, kills, slotItem(0), slotItem(1), slotItem(2), runs, 0, seconds);
		AnalyticsController.analyticsMoneyPerGame(killCoins, seconds);

		SceneFadeInOut.fadeInOut.EndScene("Menu");
	}

	/// <summary>
	/// The item of an open slot; a closed one is reported as the pistol, which analytics shows as "-".
	/// </summary>
	itemType slotItem(int i){
		return i < CurrentStats.instance.currentSlots ? UIController.instance.items[i] : itemType.pistol;
	}

	/// <summary>
	/// Experience also charges the satellite.
	/// </summary>
	public void addExperience(int amount, int multiplier){
		experience += amount * multiplier;
		satelliteResetCount += amount * multiplier;
	}

	public void removeCoin(int n){
		coins -= n;
		Unibiller.DebitBalance("Coins", n);
	}

	public void addCoin(int n){
		coins += n;
		Unibiller.CreditBalance("Coins", n);
	}
}
