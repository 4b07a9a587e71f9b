using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts the gifts quest and reports achievements to the game service.
/// </summary>
public class LeaderboardController : MonoBehaviour {

	public static LeaderboardController instance;

	public bool questCompleted;
	public int giftsToComplete = 5;
	public int gifts;

	HashSet<int> unlocked = new HashSet<int>();

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// The quest completes when the gift count reaches giftsToComplete.
	/// </summary>
	public void AddGift(){
		gifts++;
		if(gifts == giftsToComplete){
			questCompleted = true;
		}
	}

	/// <summary>
	/// Reports achievement n once; later calls for the same n do nothing.
	/// </summary>
	public void unlockAchievement(int n){
		if(unlocked.Add(n)){
			Social.ReportProgress(n.ToString(), 100.0, (bool ok) => {});
		}
	}
}
