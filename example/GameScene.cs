/*
 * Builds every object of the Game scene in one pass, with the helper methods below supplying
 * finished prefabs and UI pieces. Persistent runs before Stats, so the progress object already
 * exists when CurrentStats is added. The camera is made first because the player, Controls,
 * GameController and the canvas all point at it. EnemyPrefab, Shooter and QuestItem make the enemy
 * and gift prefabs that the pools receive, and Fade is added after everything else on the canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The Game scene as its scene file would hold it: camera with the player collider, the run's
/// controllers, the UI with its power-up slots, the enemy, particle and quest item pools.
/// </summary>
public static class GameScene {

	public static void Build(){
		Persistent();
		Camera cam = MainCamera();
		cam.gameObject.AddComponent<CameraController>();
		// The player is parented to the camera and then placed at the camera's own position, so
		// its sphere of radius 1 surrounds the view point and follows the camera.
		GameObject player = Obj("Player", cam.gameObject, cam.transform.position);
		player.tag = "Player";
		player.AddComponent<SphereCollider>().radius = 1;

		Add<GameController>("GameController").camera = cam;
		Stats();
		Add<LeaderboardController>("LeaderboardController");
		QuestChecker quest = Add<QuestChecker>("QuestChecker");
		quest.questImage = new Sprite("questGifts");
		quest.sprite = new Sprite("questReward");

		Controls controls = Add<Controls>("Controls");
		controls.camera = cam;
		controls.gun = true;
		controls.gunSound = new AudioClip("gun");
		controls.shotgunSound = new AudioClip("shotgun");
		controls.laserSound = new AudioClip("laser");
		controls.shotgunLaserSound = new AudioClip("shotgunLaser");
		// HitNumber returns a prefab made by Host.Prefab, not an object placed in the scene.
		controls.hitDmg = HitNumber();
		// The satellite laser is a scene object that starts inactive and carries a particle system
		// and a SelfDeactivate with CountDown 6.
		controls.sateliteLaser = Inactive(Obj("SatelliteLaser"));
		controls.sateliteLaser.AddComponent<ParticleSystem>();
		controls.sateliteLaser.AddComponent<SelfDeactivate>().CountDown = 6;

		// The canvas takes the camera as its worldCamera. The shield effect, UIController, the
		// slots, the window and the fade below are all parented to it.
		GameObject canvas = UICanvas(cam).gameObject;
		WeaponsController weapons = Add<WeaponsController>("WeaponsController");
		weapons.shieldSound = new AudioClip("shield");
		weapons.timeSound = new AudioClip("slowTime");
		weapons.satelliteReady = new AudioClip("satelliteReady");
		weapons.satelliteFire = new AudioClip("satelliteFire");
		// The shield image is created inactive on the canvas, and WeaponsController keeps the
		// ShieldEffect component on it rather than the image.
		weapons.shieldEffect = Inactive(Img("ShieldEffect", canvas, "shield").gameObject).AddComponent<ShieldEffect>();
		weapons.shieldEffect.shieldAuraImage = true;

		UIController ui = Add<UIController>("UIController", canvas);
		ui.feedbackText = Txt("Feedback", canvas, "");
		ui.healthBar = Bar("HealthBar", canvas);
		ui.satelliteBar = Bar("SatelliteBar", canvas, 0);
		// The click goes straight to weapons.activateSatellite, so WeaponsController must be built
		// before this line.
		ui.satelliteButton = Btn("Satellite", canvas, "Satellite", weapons.activateSatellite);
		ui.items = new itemType[]{ itemType.shotgun, itemType.laser, itemType.bomb, itemType.shield, itemType.timer, itemType.heal };
		// The slots array is sized from items, so the six item types get six slots, Slot0 to
		// Slot5, index for index. A type added to items gets its slot with no other change.
		ui.slots = new ButtonCooldown[ui.items.Length];
		for(int i = 0; i < ui.slots.Length; i++){
			ui.slots[i] = PowerSlot(canvas, i);
		}
		Window(canvas);

		EnemySpawnHandler spawn = Add<EnemySpawnHandler>("EnemySpawnHandler");
		// spawnIds starts as an empty list rather than null. The interval pairs are 1 to 2 for
		// ordinary enemies and 4 to 6 for shooters.
		spawn.spawnIds = new List<int>();
		spawn.minSpawnInterval = 1;
		spawn.maxSpawnInterval = 2;
		spawn.minShooterSpawnIntervals = 4;
		spawn.maxShooterSpawnIntervals = 6;
		spawn.shooterSpawnTime = 5;

		// One coin popup prefab is shared by every enemy prefab below.
		GameObject coin = Popup("CoinDrop", "coin");
		EnemyPool pool = Add<EnemyPool>("EnemyPool");
		pool.enemies = new GameObject[]{ EnemyPrefab("Enemy A", 3, coin), EnemyPrefab("Enemy B", 3, coin) };
		// Shooter adds its parts to the prefab that EnemyPrefab returns, because it looks up the
		// Enemy component that EnemyPrefab added.
		pool.shooters = new GameObject[]{ Shooter(EnemyPrefab("Shooter", 5, coin)) };
		pool.bosses = new GameObject[]{ EnemyPrefab("Boss", 30, coin) };
		// Only the boss is scaled, to twice its size on each axis.
		pool.bosses[0].transform.localScale = new Vector3(2, 2, 2);
		pool.kamikazes = new GameObject[]{ EnemyPrefab("Kamikaze", 1, coin) };
		pool.copies = 4;

		ShotsParticlePool shots = Add<ShotsParticlePool>("ShotsParticlePool");
		shots.shotsParticles = Particle("ShotParticle", 0.5f);
		shots.poolSize = 20;
		ExplosionsParticlePool explosions = Add<ExplosionsParticlePool>("ExplosionsParticlePool");
		explosions.shotsParticles = Particle("Explosion", 1);
		explosions.poolSize = 3;

		GameObject confirm = Popup("GiftConfirm", "gift");
		QuestItemPool quests = Add<QuestItemPool>("QuestItemPool");
		quests.questItemsAmount = 3;
		// The false and true flags make Gift A float and Gift B jump. Both gifts share the confirm
		// popup made just above.
		quests.questObjects = new GameObject[]{ QuestItem("Gift A", confirm, false), QuestItem("Gift B", confirm, true) };

		// Fade is added last, so it is the canvas's last child.
		Fade(canvas);
	}

	/// <summary>
	/// A power-up slot: Button, Image and ButtonCooldown, with its cooldown overlay (inactive)
	/// and amount label.
	/// </summary>
	static ButtonCooldown PowerSlot(GameObject canvas, int i){
		// Bare gets a null handler here, so no click listener is added. Its image takes the sprite
		// named after the object, for example "Slot2".
		GameObject go = Bare("Slot" + i, canvas, null).gameObject;
		ButtonCooldown slot = go.AddComponent<ButtonCooldown>();
		slot.emptySlotImage = new Sprite("emptySlot");
		// The cooldown bar starts empty, with a fill of 0, and inactive.
		slot.cooldownImage = Bar("cooldown", go, 0);
		Inactive(slot.cooldownImage.gameObject);
		slot.txt_lvl_amount = Txt("amount", go, "");
		slot.soundAvailable = new AudioClip("itemAvailable");
		slot.soundUse = new AudioClip("itemUse");
		return slot;
	}

	/// <summary>
	/// The floating hit number: its holder flies off on a Rigidbody without gravity.
	/// </summary>
	static GameObject HitNumber(){
		GameObject go = Host.Prefab("HitNumber");
		DamageNumbers numbers = go.AddComponent<DamageNumbers>();
		// The number text sits on the holder, not on the root, so anything that moves the holder
		// carries the text. SelfDestruct with CountDown 1 sits on the root.
		numbers.holder = Obj("holder", go);
		numbers.holder.AddComponent<Rigidbody>().useGravity = false;
		numbers.number = Txt("number", numbers.holder, "");
		go.AddComponent<SelfDestruct>().CountDown = 1;
		return go;
	}

	/// <summary>
	/// An ItemDrop popup (coin reward, gift taken) that destroys itself after a second.
	/// </summary>
	static GameObject Popup(string name, string sprite){
		GameObject go = Host.Prefab(name);
		ItemDrop drop = go.AddComponent<ItemDrop>();
		drop.amount = Txt("amount", go, "");
		drop.image = Img("image", go, sprite);
		go.AddComponent<SelfDestruct>().CountDown = 1;
		return go;
	}

	/// <summary>
	/// An enemy prefab facing the camera: collider tagged Enemy, flashing renderer, health bar
	/// billboard, shadow, a hidden gift per quest item type and a random hat.
	/// </summary>
	static GameObject EnemyPrefab(string name, float health, GameObject coin){
		GameObject go = Host.Prefab(name);
		go.tag = "Enemy";
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		Rend(go, name);
		go.AddComponent<DamageFlash>();
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.MaxHealth = health;
		enemy.coinDrop = coin;

		// Child positions in this method are world positions set after parenting. They equal
		// offsets from the root only while the prefab root sits at the origin.
		GameObject bar = Obj("HealthBar", go, new Vector3(0, 1, 0));
		bar.AddComponent<Canvas>();
		bar.AddComponent<CameraFacingBillboard>().autoInit = true;
		// The bar object carries a Canvas, the billboard with autoInit set, and the EnemyHealthBar
		// that Enemy keeps. Its filled image starts full.
		enemy.healthBar = bar.AddComponent<EnemyHealthBar>();
		enemy.healthBar.HealthBarImage = Bar("Bar", bar);

		GameObject shadow = Obj("Shadow", go, new Vector3(0, 0.01f, 0));
		Rend(shadow, "shadow");
		// ProjectDown on the root is given the shadow object, which sits 0.01 above the ground so
		// it stays just over the floor.
		go.AddComponent<ProjectDown>().projection = shadow;

		// Both gift objects share one spot 0.8 up. They are listed in the same A, B order as
		// QuestItemPool.questObjects in Build.
		go.AddComponent<QuestItemDrop>().itemRepresentation = new GameObject[]{
			Obj("GiftA", go, new Vector3(0, 0.8f, 0)),
			Obj("GiftB", go, new Vector3(0, 0.8f, 0))
		};

		// The hat is the only entry for RandomizeActivate, with chances 0.5 and its own renderer.
		RandomizeActivate.objectToActivate hat = new RandomizeActivate.objectToActivate();
		hat.objeto = Obj("Hat", go, new Vector3(0, 0.6f, 0));
		Rend(hat.objeto, "hat");
		hat.chances = 0.5f;
		go.AddComponent<RandomizeActivate>().objects = new RandomizeActivate.objectToActivate[]{ hat };
		return go;
	}

	/// <summary>
	/// Adds the shooting parts: EnemyShoot with its bullet and fire source, EnemySight with its
	/// trigger sphere.
	/// </summary>
	static GameObject Shooter(GameObject go){
		GameObject bullet = Host.Prefab("Bullet");
		Rend(bullet, "bullet");
		EnemyBullet eb = bullet.AddComponent<EnemyBullet>();
		eb.damage = 10;
		eb.onHitSound = new AudioClip("bulletHit");

		EnemyShoot shoot = go.AddComponent<EnemyShoot>();
		shoot.bullet = bullet;
		// The fire source is placed after the root has been turned 180 degrees about Y, at world z
		// -0.6.
		shoot.fireSource = Obj("FireSource", go, new Vector3(0, 0.5f, -0.6f)).transform;
		shoot.fireRate = 2;
		shoot.bulletsToFire = 3;

		// This trigger sphere of radius 40 is a second collider, next to the 1×1×1 box that
		// EnemyPrefab added.
		SphereCollider sightRange = go.AddComponent<SphereCollider>();
		sightRange.isTrigger = true;
		sightRange.radius = 40;
		// GetComponent<Enemy> finds the Enemy added by EnemyPrefab. On an object without one it
		// returns null and this assignment throws.
		go.GetComponent<Enemy>().sight = go.AddComponent<EnemySight>();
		return go;
	}

	/// <summary>
	/// A quest gift: tagged Enemy so a tap takes it, one hit point, and a model that floats or
	/// jumps.
	/// </summary>
	static GameObject QuestItem(string name, GameObject confirm, bool jumper){
		GameObject go = Host.Prefab(name);
		go.tag = "Enemy";
		go.AddComponent<SphereCollider>().radius = 0.5f;
		go.AddComponent<Rigidbody>();
		// One hit point means a single hit brings the gift's vp_DamageHandler to zero.
		go.AddComponent<vp_DamageHandler>().MaxHealth = 1;
		QuestItemTake take = go.AddComponent<QuestItemTake>();
		take.ItemConfirm = confirm;
		take.ItemSoundConfirm = new AudioClip[]{ new AudioClip("giftTaken") };

		GameObject model = Obj("Model", go);
		Rend(model, name);
		// jumper picks Jumper or FloatingEffect for the model. Both get frequency 1, and the root
		// with its collider and Rigidbody stays the same either way.
		if(jumper){
			model.AddComponent<Jumper>().frequency = 1;
		}else{
			model.AddComponent<FloatingEffect>().frequency = 1;
		}
		return go;
	}
}
