/*
 * Serializable record of a player's best levels, kill counts and records, seven day flags, daily
 * reward and ad flags, and a last-check timestamp.
 */
using UnityEngine;

[System.Serializable]
public class GameProgress {

	public int highlestLevel;
	public int highestPlayerLevel;
	public int streetsKilled;
	public int mishKilled;
	public int heavyKills;
	public int bossKills;


	public int highestExperience;
	public int highestCombo;
	public int highestKills;
	
	public bool day1;
	public bool day2;
	public bool day3;
	public bool day4;
	public bool day5;
	public bool day6;
	public bool day7;
	
	public bool dailyEligible;
	public bool dailyCoinsAd;
	public bool dailyContinueAd;
	
	
	public System.DateTime lastCheck;

}
