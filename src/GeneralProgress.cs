/*
 * Serializable container pairing item progress with game progress, both created fresh on
 * construction.
 */
using UnityEngine;

[System.Serializable]
public class GeneralProgress {

	public ItemProgress itemProgress;
	public GameProgress gameProgress;

	public GeneralProgress () {
		itemProgress = new ItemProgress();
		gameProgress = new GameProgress();
	}
}
