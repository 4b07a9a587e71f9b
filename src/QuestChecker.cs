using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Polls each frame for the leaderboard controller's quest-completed flag and the questReminder
/// flag, showing the matching window for each; a completed quest also credits coinsReward coins.
/// </summary>
public class QuestChecker : MonoBehaviour {

	public static QuestChecker instance;

	public Sprite questImage;
	public bool questReminder;
	public Sprite sprite;
	public int coinsReward = 5000;

	// Use this for initialization
	private void Awake () {
		instance = this;
	}
	
	// Update is called once per frame
	private void Update () {
		if(LeaderboardController.instance.questCompleted){
			// Clearing the flag first makes each completion pay out once rather than every frame.
			LeaderboardController.instance.questCompleted = false;
			
			
			GenericWindow.instance.setWindow("Gifts recovered! 5,000 coins!", sprite);
			GenericWindow.instance.showWindow();
			Unibiller.CreditBalance("Coins", coinsReward);
			
		}

		if(questReminder){
			questReminder = false;
			showQuestReminder();
		}
	}

	private void showQuestReminder(){
		GenericWindow.instance.setWindow("Remember to check the gifts quest!", questImage);
		GenericWindow.instance.showWindow();
	}
}
