using System;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the two scenes, loads the menu and hands standard input to the
/// host player.
/// </summary>
public static class Program {

	public static void Main(){
		Host.RegisterScene("Menu", MenuScene.Build);
		Host.RegisterScene("Game", GameScene.Build);
		Application.LoadLevel("Menu");
		Host.Run(Console.In);
	}
}
