/*
 * Holds the player's saved progress: current and best levels, gold, the hero and guardian lists,
 * lifetime counters, purchase flags and save timestamps. The class is marked Serializable, and its
 * constructor sets the values of a brand-new game, starting at level 1.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class GameState
{
	public int CurrentLevel;
	public int HighestClearedLevel;
	public double CurrentGold;
	public System.DateTime SaveTime;

	public List<HeroDetails> Heroes = new List<HeroDetails>();			// All the heroes we have

	public List<GuardianDetails> Guardians = new List<GuardianDetails>();	// All the guardians we have

	public double MonstersKilled;
	public double TapsMade;
	public int HighestLevelEverCleared;
	public double TotalGoldEarned;
	public int HeroLevelsBought;
	/// <summary>
	/// The constructor overwrites this MinValue initializer with DateTime.Now, the local time at
	/// which the state object is created.
	/// </summary>
	public DateTime StartedPlayingGame = DateTime.MinValue;
	public int HighestTapsPerSecond;
	public int HeroSkillsBought;
	public int BossesKilled;
	public double ActiveInfinityTokens;
	public double InactiveInfinityTokens;
	public double TotalInfinityTokensEarned;
	public int TimesGoneInfinite;
	public int MaxCriticalTapsPerSecond;
	public int MaxTapsPerSecond;
	public double MaxDPSEverReached;
	public int BossesClearedWithoutInfinityTokenDrop;
	public int HighestHeroLevelEver;
	public bool AdsRemoved;
	public bool PowerPackPurchased;
	public DateTime CloudSaveTime;
	public int TotalGemsFound;
	public GameState()
	{ 
		this.CurrentLevel = 1;
		this.HighestClearedLevel = 0;
		this.CurrentGold = 0;
		// SaveTime and CloudSaveTime start at DateTime.MinValue, which is earlier than any real
		// timestamp.
		this.SaveTime = DateTime.MinValue;
		this.MonstersKilled = 0;
		this.TapsMade = 0;
		this.HighestLevelEverCleared = 0;
		this.TotalGoldEarned = 0;
		this.HeroLevelsBought = 0;   
		this.StartedPlayingGame = DateTime.Now;
		this.HighestTapsPerSecond = 0;
		this.HeroSkillsBought = 0;
		this.BossesKilled = 0;
		this.ActiveInfinityTokens = 0;
		this.TimesGoneInfinite = 0;
		this.MaxCriticalTapsPerSecond = 0;
		this.MaxDPSEverReached = 0;
		this.BossesClearedWithoutInfinityTokenDrop = 0;
		this.AdsRemoved = false;
		this.PowerPackPurchased = false;
		this.CloudSaveTime = DateTime.MinValue;
		this.TotalGemsFound = 0;
	}
}
