using UnityEngine;

/// <summary>
/// A pooled enemy: it appears on a waypoint of the current segment, pays its coins and experience
/// when it dies and, with an EnemyShoot, fires at the camera while its EnemySight sees the player.
/// </summary>
public class Enemy : vp_DamageHandler {

	public int coins = 10;
	public int experience = 5;
	public GameObject coinDrop;
	public EnemyHealthBar healthBar;
	public EnemySight sight;

	DamageFlash damageFlash;
	QuestItemDrop questItemDrop;
	EnemyShoot shoot;
	float fireTimer;

	protected override void Awake(){
		base.Awake();
		damageFlash = GetComponent<DamageFlash>();
		questItemDrop = GetComponent<QuestItemDrop>();
		shoot = GetComponent<EnemyShoot>();
	}

	/// <summary>
	/// The pool builds its copies before any level exists, so they are placed only once one has
	/// started.
	/// </summary>
	void OnEnable(){
		m_CurrentHealth = MaxHealth;
		fireTimer = 0;
		if(GameController.instance.levelStarted){
			WaypointScript[] points = ProceduralLevelCreation.instance.getWaypoints().getPoints();
			transform.position = points[Random.Range(0, points.Length)].transform.position;
		}
	}

	public override void Damage(float damage){
		base.Damage(damage);
		if(damageFlash != null){
			damageFlash.Flash();
		}
		if(healthBar != null){
			healthBar.setHealth(m_CurrentHealth / MaxHealth);
		}
	}

	public override void Die(){
		GameController.instance.addCoin(coins);
		GameController.instance.addExperience(experience, 1);
		GameController.instance.kills++;
		GameController.instance.killCoins += coins;
		if(coinDrop != null){
			GameObject drop = Instantiate(coinDrop, transform.position, Quaternion.identity) as GameObject;
			drop.GetComponent<ItemDrop>().setAmount(coins);
		}
		if(questItemDrop != null){
			questItemDrop.GenerateQuestItem();
		}
		base.Die();
	}

	void Update(){
		if(GameController.instance.pause){
			return;
		}
		if(shoot != null && sight != null && sight.playerInSight && shoot.bulletsFired < shoot.bulletsToFire){
			fireTimer += Time.deltaTime;
			if(fireTimer >= shoot.fireRate){
				fireTimer = 0;
				shoot.fire(GameController.instance.camera.transform.position);
			}
		}
	}
}
