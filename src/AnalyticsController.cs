/*
 * Static helpers that send Unity Analytics custom events. One game-over event carries run
 * statistics and the three item kinds as text labels, and one event carries coins per game. Four
 * events have no parameters: ad continues, game start, leaderboard checks and achievements checks.
 * Nothing is stored between calls.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;

public static class AnalyticsController {

	public static void analyticsGameOver(int wave, int experience, int level, float kills, itemType item1, itemType item2, itemType item3, int gameThough, int continues, float time){
		
		string strItem1 = string.Empty;
		string strItem2 = string.Empty;
		string strItem3 = string.Empty;
		
		// Each of the three switches maps the five weapon and power-up kinds to lowercase names.
		// Any other value, including the consume variants, is reported as "-".
		switch(item1){
			case itemType.shotgun:
				strItem1 = "shotgun";
				break;
			case itemType.laser:
				strItem1 = "laser";
				break;
			case itemType.bomb:
				strItem1 = "bomb";
				break;
			case itemType.shield:
				strItem1 = "shield";
				break;
			case itemType.timer:
				strItem1 = "timer";
				break;
			default:
				strItem1 = "-";
				break;
		}
		
		switch(item2){
			case itemType.shotgun:
				strItem2 = "shotgun";
				break;
			case itemType.laser:
				strItem2 = "laser";
				break;
			case itemType.bomb:
				strItem2 = "bomb";
				break;
			case itemType.shield:
				strItem2 = "shield";
				break;
			case itemType.timer:
				strItem2 = "timer";
				break;
			default:
				strItem2 = "-";
				break;
		}
		
		switch(item3){
			case itemType.shotgun:
				strItem3 = "shotgun";
				break;
			case itemType.laser:
				strItem3 = "laser";
				break;
			case itemType.bomb:
				strItem3 = "bomb";
				break;
			case itemType.shield:
				strItem3 = "shield";
				break;
			case itemType.timer:
				strItem3 = "timer";
				break;
			default:
				strItem3 = "-";
				break;
		}
		
	 	// Keys are recorded exactly as written, spaces and symbols included, such as "Replay #".
	 	// "Time Played" is also used by the coins event, so renaming it here splits the two
	 	// events' parameter names.
	 	Analytics.CustomEvent("gameOver", new Dictionary<string, object>
	   	{
	    	{ "Wave", wave},
			{ "Experience", experience},
			{ "Level", level},
			{ "Kills", kills},
			{ "Item 1", strItem1},
			{ "Item 2", strItem2},
			{ "Item 3", strItem3},
			{ "Replay #", gameThough},
			{ "Continue", continues},
			{ "Time Played", time},
		});
	}
	
	public static void analyticsMoneyPerGame(int coins, float time){
	 	Analytics.CustomEvent("Money Per Game", new Dictionary<string, object>
	   	{
	    	{ "Coins", coins},
			{ "Time Played", time}
		});
	}
	
	public static void analyticsAdsContinue(){
		Analytics.CustomEvent("AdsContinue", new Dictionary<string, object>());
	}
	
	public static void analyticsStartGame(){
		Analytics.CustomEvent("Start Game", new Dictionary<string, object>());
	}
	
	public static void analyticsCheckLeaderboar(){
		Analytics.CustomEvent("CheckLeaderboard", new Dictionary<string, object>());
	}
	
	public static void analyticsCheckAchievements(){
		Analytics.CustomEvent("CheckAchevements", new Dictionary<string, object>());
	}
}
