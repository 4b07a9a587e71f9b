using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh stand-in player with its own save folder and the example's two scenes,
/// as the start does; what the host prints is kept in `output`.
/// </summary>
public abstract class Fixture : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();

	protected Fixture()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Host.Reset();
		Host.output = output;
		Host.RegisterScene("Menu", MenuScene.Build);
		Host.RegisterScene("Game", GameScene.Build);
	}

	public void Dispose()
	{
		Host.Reset();
		Host.output = Console.Out;
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>Loads a scene and runs frames for the given time.</summary>
	protected static void Load(string scene, float seconds = 0.5f)
	{
		Application.LoadLevel(scene);
		Host.Frame();
		Host.Wait(seconds);
	}

	/// <summary>The component of that type on the active object with that name.</summary>
	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
