/*
 * Drives the Game and Menu scenes through a test host and checks several areas: spawning, damage
 * and game over, level progression, procedural segments, the loading screen, quest gifts, pool
 * exhaustion and achievement reporting. Most tests load a scene and often call Hush so only the
 * enemies they activate themselves are live. They then advance time with Host.Wait or Host.Frame
 * and assert on singletons such as GameController.instance and the object pools. Active and Drain
 * inspect or use up pool children directly. Every test ends by asserting that Host.errors stayed
 * empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class RunTests : Fixture
{
	/// <summary>
	/// Requires the level to have started, then clears all four spawn flags before calling
	/// DisableAllEnemies, so the later checks count only what the test activates afterwards.
	/// </summary>
	static void Hush()
	{
		Assert.True(GameController.instance.levelStarted);
		EnemySpawnHandler s = EnemySpawnHandler.instance;
		s.spawnStuff = s.spawnShooters = s.spawnKamikaze = s.spawnBoss = false;
		s.DisableAllEnemies();
	}

	/// <summary>
	/// Collects direct children of parent whose own activeSelf flag is set, ignoring the state of
	/// ancestors, optionally filtered by exact name; a null name matches every child. Grandchildren
	/// are never visited.
	/// </summary>
	static List<GameObject> Active(Component parent, string name = null)
	{
		List<GameObject> found = new List<GameObject>();
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			GameObject go = parent.transform.GetChild(i).gameObject;
			if (go.activeSelf && (name == null || go.name == name)) found.Add(go);
		}
		return found;
	}

	/// <summary>
	/// Keeps taking objects from get and activating each one, so every call should hand out a fresh
	/// copy until get returns null; returns how many were activated.
	/// </summary>
	static int Drain(System.Func<GameObject> get)
	{
		int n = 0;
		// The cap of 100 stops a pool that never runs dry from hanging the test; a result of 100
		// means the cap was hit, not that the pool holds exactly 100.
		for (GameObject go; n < 100 && (go = get()) != null; n++) go.SetActive(true);
		return n;
	}

	/// <summary>At a boss level enemies appear on the current segment's waypoints, with one boss.</summary>
	[Fact]
	public void BossLevelSpawnsEnemiesOnWaypointsAndOneBoss()
	{
		Load("Game", 0);
		// The level is set right after loading, before any waiting, so the run plays out as level
		// 4.
		GameController.instance.currentLevel = 4;
		Host.Wait(5);
		Vector3[] points = ProceduralLevelCreation.instance.getWaypoints().getPoints().Select(p => p.transform.position).ToArray();
		List<GameObject> enemies = Active(EnemyPool.instance);
		Assert.True(enemies.Count >= 3);
		Assert.All(enemies, e => Assert.Contains(e.transform.position, points));
		Assert.Single(enemies, e => e.name == "Boss(Clone)");
		// spawnBoss is expected to be cleared once the single boss is out.
		Assert.False(EnemySpawnHandler.instance.spawnBoss);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Two stages: first a shooter with sight of the player takes 10 of 100 health in about 2.7
	/// seconds. Then a run at 10 health ends, writes progress, reports analytics and returns to
	/// Menu.
	/// </summary>
	[Fact]
	public void ShooterBulletsLowerHealthAndZeroHealthEndsTheRun()
	{
		Load("Game", 1);
		Hush();
		GameController gc = GameController.instance;
		// The basic enemy activated and damaged here is the one kill later expected in the
		// gameOver event.
		EnemyPool.instance.getAvailableEnemy(0).SetActive(true);
		EnemySpawnHandler.instance.DamageAllEnemies();
		GameObject shooter = EnemyPool.instance.getAvailableShooter(0);
		shooter.SetActive(true);
		Host.Wait(2.7f);
		Assert.True(shooter.GetComponent<EnemySight>().playerInSight);
		Assert.Equal(90, gc.currentHealth);
		// 90 of 100 health gives a bar fill of 0.9, compared to 3 decimal places.
		Assert.Equal(0.9f, UIController.instance.healthBar.fillAmount, 3);

		// At 10 health, one more bullet of the 10 damage seen above is fatal; level 3 and 42
		// experience are set so the saved record can be checked exactly.
		gc.currentHealth = 10;
		gc.currentLevel = 3;
		gc.addExperience(42, 1);
		// Spawning is turned back on so a shooter can appear and land the fatal hit; game over
		// must then clear both flags again.
		EnemySpawnHandler.instance.spawnStuff = EnemySpawnHandler.instance.spawnShooters = true;
		Host.Wait(2);
		Assert.True(gc.gameEnded);
		Assert.Equal(0, UIController.instance.healthBar.fillAmount);
		Assert.False(EnemySpawnHandler.instance.spawnStuff || EnemySpawnHandler.instance.spawnShooters);
		Assert.Empty(Active(EnemyPool.instance));
		// The save is read straight from disk rather than from ProgressController, so the
		// assertion proves it was actually written.
		GameProgress saved = JsonUtility.FromJson<GeneralProgress>(File.ReadAllText(Path.Combine(dataPath, "progress.json"))).gameProgress;
		Assert.Equal(3, saved.highlestLevel);
		Assert.Equal(5 + 42, saved.highestExperience);
		IDictionary<string, object> over = Analytics.events.Single(e => e.Key == "gameOver").Value;
		Assert.Equal(1f, over["Kills"]);
		// Item slots are reported by name, with "-" for an empty one.
		Assert.Equal("shotgun", over["Item 1"]);
		Assert.Equal("-", over["Item 2"]);
		Assert.Equal(10, Analytics.events.Single(e => e.Key == "Money Per Game").Value["Coins"]);
		// The switch back to Menu happens within 5 seconds after game over.
		Host.Wait(5);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	/// <summary>With every enemy dead after levelDuration the next level is tougher and one segment further on.</summary>
	[Fact]
	public void ClearedLevelScalesEnemiesAndMovesOneSegmentOn()
	{
		Load("Game", 0);
		GameController gc = GameController.instance;
		// With levelDuration 1 the level ends one second in; Hush runs half a second in, after the
		// level has started, so no enemy is alive when time is up.
		gc.levelDuration = 1;
		Host.Wait(0.5f);
		Hush();
		Host.Wait(1);
		Assert.Equal(1, gc.currentLevel);
		// Stats are read from a pooled enemy that has not been activated, so the scaling must
		// already be applied to the pool copies, not only to spawned enemies.
		Enemy e = EnemyPool.instance.getAvailableEnemy(0).GetComponent<Enemy>();
		Assert.Equal(3.6f, e.MaxHealth, 3);
		Assert.Equal(11, e.coins);
		Assert.Equal(6, e.experience);
		// Waypoints at z = 10 and active segments at 10, 20 and 30 show the track shifted forward
		// by one 10-unit segment.
		Assert.Equal(10, ProceduralLevelCreation.instance.getWaypoints().transform.position.z);
		Assert.Equal(new float[] { 10, 20, 30 }, Active(ProceduralLevelCreation.instance).Select(s => s.transform.position.z).OrderBy(z => z));
		Assert.Equal(new Vector3(0, 2, 0), gc.newCamPos);
		// Target and actual camera position must match, so the camera has finished moving by this
		// point.
		Assert.Equal(gc.newCamPos, Camera.main.transform.position);
		Assert.Empty(Active(EnemyPool.instance, "Boss(Clone)"));
		Assert.Empty(Host.errors);
	}

	/// <summary>Segments are added until minDistance; a forced division is placed and counted at its own length (slip 5).</summary>
	[Fact]
	public void SegmentsReachMinDistanceWithDivisionsAtTheirOwnLength()
	{
		Load("Game", 0);
		ProceduralLevelCreation plc = ProceduralLevelCreation.instance;
		// The first division's prefab is kept before the arrays are replaced. The level list is
		// then cut to one street prefab and both divisions become that crossing with length 25, so
		// only these two kinds of piece can appear.
		GameObject crossing = plc.divisions[0].objeto;
		plc.possibleLevels = new[] { plc.possibleLevels[0] };
		plc.divisions = new[] { new ProceduralLevelCreation.proceduralObjects(crossing, 25), new ProceduralLevelCreation.proceduralObjects(crossing, 25) };
		plc.minDistance = 50;
		Host.Wait(1);
		Assert.Equal(4, Active(plc, "Street A(Clone)").Count);
		GameObject division = Assert.Single(Active(plc, "Crossing(Clone)"));
		Assert.Equal(100, division.transform.position.z);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Records the particle pool's child count the first time the loading screen is disabled; -1
	/// means not yet disabled, and later disables are ignored.
	/// </summary>
	class HideWatch : MonoBehaviour
	{
		public int pooled = -1;
		void OnDisable() { if (pooled < 0) pooled = shotsLaserParticlePool.instance.transform.childCount; }
	}

	/// <summary>The bar rises to 1 and the screen hides only once the pool holds every object (slip 2).</summary>
	[Fact]
	public void LoadingScreenHidesWhenEveryRegisteredObjectIsLoaded()
	{
		// Loads Menu directly and runs one frame so LoadingController exists, then attaches
		// HideWatch before pooling finishes.
		Application.LoadLevel("Menu");
		Host.Frame();
		UnityEngine.UI.Image bar = LoadingController.instance.loadingBar;
		GameObject screen = LoadingController.instance.loadingScreen;
		HideWatch watch = screen.AddComponent<HideWatch>();
		float last = 0;
		// Over 45 frames the bar may never go down or past 1, and the screen must be visible
		// exactly while the bar is below 1.
		for (int i = 0; i < 45; i++)
		{
			Host.Frame();
			Assert.InRange(bar.fillAmount, last, 1f);
			Assert.Equal(bar.fillAmount < 1, screen.activeSelf);
			last = bar.fillAmount;
		}
		Assert.Equal(1, last);
		// The child count seen at hide time must equal poolSize, so the screen did not hide before
		// every pooled object was created.
		Assert.Equal(shotsLaserParticlePool.instance.poolSize, watch.pooled);
		Assert.Empty(Host.errors);
	}

	/// <summary>A dead enemy drops a gift; tapping it completes the quest, which pays coinsReward and shows the window.</summary>
	[Fact]
	public void QuestGiftTappedCompletesTheQuest()
	{
		Load("Game", 1.5f);
		Hush();
		LeaderboardController lb = LeaderboardController.instance;
		// One gift short of the target means the single tapped gift completes the quest.
		lb.gifts = lb.giftsToComplete - 1;
		GameObject enemy = EnemyPool.instance.getAvailableEnemy(0);
		// Setting appearChange to 1 on this enemy is expected to make its death drop a gift, which
		// Assert.Single checks below.
		enemy.GetComponent<QuestItemDrop>().appearChange = 1;
		enemy.SetActive(true);
		EnemySpawnHandler.instance.DamageAllEnemies();
		Host.Frame();
		GameObject gift = Assert.Single(Active(QuestItemPool.instance));
		// The gift's world position is projected to screen pixels so Host.Tap hits it like a real
		// touch.
		Vector3 p = Camera.main.WorldToScreenPoint(gift.transform.position);
		// The balance is read just before the tap so only the quest reward is measured.
		decimal coins = Unibiller.GetCurrencyBalance("Coins");
		Host.Tap(p.x, p.y);
		Assert.False(gift.activeSelf);
		Assert.Equal(lb.giftsToComplete, lb.gifts);
		Assert.Equal(coins + QuestChecker.instance.coinsReward, Unibiller.GetCurrencyBalance("Coins"));
		Assert.True(GenericWindow.instance.window.activeSelf);
		Assert.StartsWith("Gifts recovered", GenericWindow.instance.text.text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PoolsReturnNullWhenEveryCopyIsBusy()
	{
		Load("Game", 1.5f);
		Hush();
		// Index 2 yields nothing from the start. Index -1 hands out 8 copies, after which index 0
		// is empty too, so -1 draws from the copies index 0 uses.
		Assert.Null(EnemyPool.instance.getAvailableEnemy(2));
		Assert.Equal(8, Drain(() => EnemyPool.instance.getAvailableEnemy(-1)));
		Assert.Null(EnemyPool.instance.getAvailableEnemy(0));
		Assert.Equal(3, Drain(() => QuestItemPool.instance.getQuestObject(1)));
		Assert.Equal(20, Drain(() => ShotsParticlePool.instance.getAvailableObject()));
		// After the default overload hands out 20 particles, the color overload also returns null,
		// so both draw from one set of copies.
		Assert.Null(ShotsParticlePool.instance.getAvailableObject(Color.white));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AchievementIsReportedOnlyOnce()
	{
		// After two bombs and a shield, exactly ids "8" and "9" are reported in that order, so
		// repeating the bomb does not report its achievement again.
		Unibiller.CreditBalance("Coins", 1000);
		Load("Game", 1);
		WeaponsController.instance.activateBomb();
		Host.Frame();
		WeaponsController.instance.activateBomb();
		WeaponsController.instance.activateShield();
		Assert.Equal(new[] { "8", "9" }, Social.reported);
		Assert.Empty(Host.errors);
	}
}
