using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class WeaponsTests : Fixture
{
	readonly ITestOutputHelper o;
	public WeaponsTests(ITestOutputHelper o){ this.o = o; }

	[Fact]
	public void Explore()
	{
		Unibiller.CreditBalance("Coins", 100);
		Application.LoadLevel("Game"); Host.Frame();
		CurrentStats.instance.currentSlots = 3;
		for (int i = 0; i < 60 && !GameController.instance.levelStarted; i++) Host.Frame();
		o.WriteLine("started at frame " + Time.frameCount + " coins " + GameController.instance.coins);
		EnemySpawnHandler.instance.spawnStuff = false;
		EnemySpawnHandler.instance.spawnShooters = false;
		EnemySpawnHandler.instance.spawnKamikaze = false;
		Host.Wait(1);
		o.WriteLine(Host.Show());
		o.WriteLine("cam " + Camera.main.transform.position + " fwd " + Camera.main.transform.forward);
		o.WriteLine(string.Join("\n", Host.errors));
		o.WriteLine(output.ToString());
	}
}
