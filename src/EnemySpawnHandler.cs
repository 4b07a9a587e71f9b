/*
 * Activates pooled enemies on timers and passes bulk operations to the shared EnemyPool. Each
 * unpaused frame it advances separate timers for regular and shooter enemies and activates one
 * when a randomly drawn interval is reached. It spawns a boss once when its flag is set, and rolls
 * a chance for one kamikaze. Each activation picks a random id from spawnIds, or -1 if the list is
 * empty, and enables whatever the pool returns. The static instance is set in Awake, so the last
 * one awakened holds it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawnHandler : MonoBehaviour {

	public static EnemySpawnHandler instance;
	public List<int> spawnIds;

	public float minSpawnInterval;
	public float maxSpawnInterval;

	public float minShooterSpawnIntervals;
	public float maxShooterSpawnIntervals;

	public bool spawnStuff=false;
	public bool spawnShooters=false;
	public bool spawnKamikaze=false;
	public bool spawnBoss=false;

	public float spawnTime;
	float spawnTimeCount;

	public float shooterSpawnTime;
	float shooterSpawnTimeCount;

	public float kamikazeChance=0.01f;

	void Awake(){
		instance=this;
		// Only the regular timer is drawn here; shooterSpawnTime starts at its inspector value.
		spawnTime=Random.Range (minSpawnInterval, maxSpawnInterval);

	}

	void Update(){
		if(GameController.instance.pause){
			return;}
		if(spawnStuff==true){
			spawnTimeCount+=Time.deltaTime;
			// Example: with an interval of 2 to 5 and a draw of 3, about 3 seconds of unpaused
			// frames pass before the next activation; resetting to 0 drops any leftover time.
			if(spawnTimeCount>=spawnTime){
				spawnTimeCount=0;
				spawnTime=Random.Range (minSpawnInterval, maxSpawnInterval);
				activateEnemy ();
			}
		}

		if(spawnShooters==true){
			shooterSpawnTimeCount+=Time.deltaTime;
			if(shooterSpawnTimeCount>=shooterSpawnTime){
				shooterSpawnTimeCount=0;
				shooterSpawnTime=Random.Range (minShooterSpawnIntervals, maxShooterSpawnIntervals);
				activateShooterEnemy ();
			}
		}
		if(spawnBoss==true){
			// Cleared before activation so one boss spawns per setting of the flag.
			spawnBoss=false;
			activateBoss ();
		}

		if(spawnKamikaze){
			// The roll happens once per frame: at 60 frames per second a 0.01 chance takes about
			// 100 frames, roughly 1.7 seconds, on average; the flag then clears so one kamikaze
			// spawns per setting.
			float chance=Random.Range (0,1.0f);
			if(chance<kamikazeChance){
				activatekamikaze ();
				spawnKamikaze=false;
			}
		}
	
	}

	void activateEnemy(){
		int id=-1;
		if(spawnIds.Count>0)
			id=spawnIds [Random.Range (0, spawnIds.Count)];

		GameObject enemy=EnemyPool.instance.getAvailableEnemy(id);
		if(enemy!=null){
			enemy.SetActive(true);
		}
	}

	void activateShooterEnemy(){
		int id=-1;
		if(spawnIds.Count>0)
			id=spawnIds [Random.Range (0, spawnIds.Count)];
		
		GameObject enemy=EnemyPool.instance.getAvailableShooter(id);
		if(enemy!=null){
			enemy.SetActive(true);
		}
	}

	void activateBoss(){
		int id=-1;
		if(spawnIds.Count>0)
			id=spawnIds [Random.Range (0, spawnIds.Count)];


		GameObject enemy=EnemyPool.instance.getAvailableBoss(id);

		if(enemy!=null){
			enemy.SetActive(true);
		}
	}

	void activatekamikaze(){
		int id=-1;
		if(spawnIds.Count>0)
			id=spawnIds [Random.Range (0, spawnIds.Count)];
		
		GameObject enemy=EnemyPool.instance.getAvailableKamikaze(id);
		if(enemy!=null){
			enemy.SetActive(true);
		}
	}

	public bool checkAllDead(){
		bool allDead = true;
		allDead = EnemyPool.instance.checkAllDead ();
		return allDead;
	}

	/// <summary>
	/// Regular and boss health are scaled by the same factor.
	/// </summary>
	public void scaleAllEnemiesLife(float scale){
		EnemyPool.instance.ScaleAllLife (scale);
		EnemyPool.instance.scaleBossLife (scale);
	}

	public void scaleAllEnemiesCoins(float scale){
		EnemyPool.instance.scaleCoinReward (scale);
	}

	public void scaleAllEnemiesExp(float scale){
		EnemyPool.instance.scaleExperience (scale);
	}

	/// <summary>
	/// With no argument, every enemy takes 100000 damage through the pool.
	/// </summary>
	public void DamageAllEnemies(float dmg=100000){
		EnemyPool.instance.killAll (dmg);
	}

	public void DisableAllEnemies(){
		EnemyPool.instance.DisableAll ();

	}

	public void reset(){
		EnemyPool.instance.reset ();
	}
}
