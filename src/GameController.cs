using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton at the centre of play: starts the game from the save, loads levels, runs the heroes'
/// damage over time and the boss timer, counts kills and clears levels, and keeps the gold, token,
/// DPS and tap damage labels.
/// </summary>
public class GameController : MonoBehaviour 
{
	
	public static GameController Instance;
	
	public UILabel GoldLabel;
	public UILabel DPSLabel;
	public UILabel TapDamageLabel;
	public UILabel InfinityTokensLabel;
	public UILabel LevelProgressLabel;
	
	public bool LevelLoaded;
	public bool AllowCoinLabels = true;
	public bool AllowPassiveDPS;
	public bool CinematicMode;
	public bool Idle;
	public bool menuShowing;
	public DateTime TimeIdleBroken;
	
	private int monstersKilledThisLevel;
	private float bossTimeLeft;
	private CharacterAnimator timedBoss;
	
	/// <summary>
	/// Keeps the first instance across scene loads and destroys any later copy, so Instance always
	/// points at one live controller.
	/// </summary>
	void Awake() 
	{
		if (Instance == null) 
		{  
			DontDestroyOnLoad(gameObject);
			Instance = this;  
		} 
		else if(Instance != this) 
		{  
			Destroy(gameObject);
		}
	}
	
	void Start()
	{
		DataController.Instance.LoadGame();
		GameState state = DataController.Instance.CurrentGameState;
		
		// A save made at the edge of infinity holds no playable level.
		if (state.CurrentLevel < 1)
		{
			state.CurrentLevel = Math.Max(1, state.HighestClearedLevel);
		}
		
		ApplyOfflineProgress();
		// A tap is needed to break idle mode, so the clock starts now.
		EnableIdleMode(false);
		
		if (!NotificationController.Instance.ShowUpdateNotes(false))
		{
			int tipIndex = PlayerPrefs.GetInt(Constants.USER_PREF_CURRENT_TIP_INDEX, 0) % DataController.Tips.Count;
			PlayerPrefs.SetInt(Constants.USER_PREF_CURRENT_TIP_INDEX, tipIndex + 1);
			NotificationController.Instance.SpawnGenericDialog("TIP!", DataController.Tips[tipIndex], "GOT IT!", null, null, null, MenuController.Instance.MenuUI);
		}
		
		LevelSelected(state.CurrentLevel);
		UpdateGold(0);
		UpdateInfinityTokens(0, 0);
	}
	
	void Update()
	{
		GameState state = DataController.Instance.CurrentGameState;
		MonsterController monsters = MonsterController.Instance;
		bool fighting = AllowPassiveDPS && !CinematicMode;
		
		if (fighting && monsters.CurrentMonsterState == MonsterState.ALIVE && HeroController.Instance.CurrentDPS > 0)
		{
			monsters.DamageMonster(HeroController.Instance.CurrentDPS * Time.deltaTime);
		}
		
		// The timer restarts for each boss that spawns and only runs while the boss is alive.
		if (Util.LevelIsABossLevel(state.CurrentLevel) && monsters.CurrentMonsterState == MonsterState.ALIVE)
		{
			if (monsters.CurrentMonsterAnimator != timedBoss)
			{
				timedBoss = monsters.CurrentMonsterAnimator;
				bossTimeLeft = Constants.TIME_ALLOWED_TO_KILL_BOSS;
			}
			
			if (fighting)
			{
				bossTimeLeft -= Time.deltaTime;
				UpdateLevelProgressLabel();
				
				if (bossTimeLeft <= 0)
				{
					BossFailed();
				}
			}
		}
		
		if (!Idle && (DateTime.Now - TimeIdleBroken).TotalSeconds > Constants.TIME_BEFORE_IDLE &&
			(Util.CurrentPowerBenefitForPowerType(PowerType.IDLE_DPS) > 0 || Util.CurrentPowerBenefitForPowerType(PowerType.IDLE_GOLD) > 0))
		{
			EnableIdleMode(true);
		}
	}
	
	// levels
	
	public void LevelSelected(int level)
	{
		StopLevelSelectOnDelay();
		LevelLoaded = false;
		
		// NotificationController compares the old level with the new one, so it goes first.
		float delay = NotificationController.Instance.LevelSelected(level);
		DataController.Instance.CurrentGameState.CurrentLevel = level;
		
		monstersKilledThisLevel = 0;
		bossTimeLeft = Constants.TIME_ALLOWED_TO_KILL_BOSS;
		timedBoss = null;
		
		LevelSelectController.Instance.StartCoroutine(LevelSelectController.Instance.LoadScenery(delay));
		MonsterController.Instance.StartCoroutine(MonsterController.Instance.LoadMonstersForLevel(delay));
		LevelSelectController.Instance.InitWithLevelToShowAndHighestLevelCleared(level);
		UpdateLevelProgressLabel();
	}
	
	public void LevelLoadComplete()
	{
		LevelLoaded = true;
		// Started by name, because MonsterController stops it by name.
		MonsterController.Instance.StartCoroutine("NewFightRoutine", 0f);
	}
	
	public void StopLevelSelectOnDelay()
	{
		StopCoroutine("LevelSelectOnDelay");
	}
	
	private IEnumerator LevelSelectOnDelay(int level)
	{
		yield return new WaitForSeconds(Constants.AUTO_LEVEL_ADVANCE_PAUSE_TIME);
		
		// Waits for any dialog that holds the game, such as a boss's defeat speech.
		while (CinematicMode)
		{
			yield return null;
		}
		
		LevelSelected(level);
	}
	
	public void MonsterDied()
	{
		GameState state = DataController.Instance.CurrentGameState;
		
		state.MonstersKilled++;
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.MONSTERS_KILLED);
		
		if (Util.LevelIsABossLevel(state.CurrentLevel))
		{
			state.BossesKilled++;
			AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.BOSSES_KILLED);
			LevelCleared();
		}
		else if (monstersKilledThisLevel < MonstersNeededForLevel())
		{
			// Counts up to the number needed, so the level clears once per visit.
			monstersKilledThisLevel++;
			if (monstersKilledThisLevel >= MonstersNeededForLevel())
			{
				LevelCleared();
			}
		}
		
		UpdateLevelProgressLabel();
	}
	
	private int MonstersNeededForLevel()
	{
		return Constants.MONSTERS_PER_LEVEL - (int)Util.CurrentPowerBenefitForPowerType(PowerType.DECREASE_MONSTERS_PER_LEVEL);
	}
	
	private void LevelCleared()
	{
		GameState state = DataController.Instance.CurrentGameState;
		
		if (RecordLevelCleared(state.CurrentLevel))
		{
			NotificationController.Instance.SpawnNotification(Constants.TEXT_LEVEL_CLEARED);
			LevelSelectController.Instance.InitWithLevelToShowAndHighestLevelCleared(state.CurrentLevel);
		}
		
		if (MenuController.Instance.AutoAdvanceMode && state.PowerPackPurchased)
		{
			StartCoroutine("LevelSelectOnDelay", state.CurrentLevel + 1);
		}
	}
	
	/// <summary>
	/// Raises the cleared-level records and unlocks the hero a boss level holds. Returns true when
	/// the level had not been cleared before in this run.
	/// </summary>
	private bool RecordLevelCleared(int level)
	{
		GameState state = DataController.Instance.CurrentGameState;
		
		if (Util.LevelIsABossLevel(level))
		{
			foreach(HeroDetails hero in state.Heroes)
			{
				if (hero.HeroUnlockedLevel == level && !hero.Unlocked)
				{
					HeroController.Instance.AddHeroForLevel(level);
					StartCoroutine(HeroController.Instance.ScrollHeroesToBottom());
					break;
				}
			}
		}
		
		if (level > state.HighestLevelEverCleared)
		{
			state.HighestLevelEverCleared = level;
			AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.LEVEL_CLEARED);
		}
		
		if (level <= state.HighestClearedLevel)
		{
			return false;
		}
		
		state.HighestClearedLevel = level;
		return true;
	}
	
	/// <summary>
	/// Out of time: back to the level before (level 1 starts again) with auto-advance off, and a
	/// word from TAPITY the first time for each kind of boss.
	/// </summary>
	private void BossFailed()
	{
		int level = DataController.Instance.CurrentGameState.CurrentLevel;
		
		NotificationController.Instance.SpawnNotification(Constants.TEXT_OUT_OF_TIME);
		
		MenuController.Instance.AutoAdvanceMode = false;
		PlayerPrefs.SetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 0);
		MenuController.Instance.SetAutoAdvanceButtonState();
		
		LevelSelected(Math.Max(1, level - 1));
		
		string eventKey = Constants.USER_PREF_EVENT_LOST_TO_A_BOSS;
		string[] lines = { "OUT OF TIME! BOSSES MUST BE BEATEN IN " + Constants.TIME_ALLOWED_TO_KILL_BOSS + " SECONDS.", "LEVEL UP YOUR HEROES FOR MORE " + Constants.GREEN_TEXT + "DPS[-], THEN TRY AGAIN!" };
		if (level == 1)
		{
			eventKey = Constants.USER_PREF_EVENT_LOST_TO_TAPITY;
			lines = new string[] { "TOO SLOW! YOU'LL HAVE TO TAP FASTER THAN THAT.", "QUICK! KEEP TAPPING AND TRY AGAIN!" };
		}
		else if (level == 5)
		{
			eventKey = Constants.USER_PREF_EVENT_LOST_TO_CHOMPY;
			lines = new string[] { "CHOMPY'S TOUGHER THAN HE LOOKS!", "HIRE AND LEVEL UP HEROES FOR MORE " + Constants.GREEN_TEXT + "DPS[-], THEN TRY HIM AGAIN." };
		}
		
		if (PlayerPrefs.GetInt(eventKey, 0) == 0)
		{
			PlayerPrefs.SetInt(eventKey, 1);
			// The next boss waits until the dialog is closed.
			CinematicMode = true;
			AllowPassiveDPS = false;
			NotificationController.Instance.SpawnSyravelDialog(lines, 1, EnablePassiveDPS);
		}
	}
	
	/// <summary>
	/// Dialog callback: the heroes fight again and the game is no longer held.
	/// </summary>
	public void EnablePassiveDPS()
	{
		AllowPassiveDPS = true;
		CinematicMode = false;
	}
	
	public void EnableIdleMode(bool idle)
	{
		if (!idle)
		{
			TimeIdleBroken = DateTime.Now;
		}
		
		// Idle powers change DPS and gold, so a change of mode recalculates.
		if (idle != Idle)
		{
			Idle = idle;
			HeroController.Instance.ReCalcDamage();
		}
	}
	
	// counts and labels
	
	public void UpdateGold(double amount)
	{
		GameState state = DataController.Instance.CurrentGameState;
		state.CurrentGold += amount;
		
		if (amount > 0)
		{
			state.TotalGoldEarned += amount;
			AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.GOLD_COLLECTED);
		}
		
		GoldLabel.text = state.CurrentGold.MegaFormat();
	}
	
	public void UpdateInfinityTokens(double active, double inactive)
	{
		GameState state = DataController.Instance.CurrentGameState;
		state.ActiveInfinityTokens += active;
		state.InactiveInfinityTokens += inactive;
		// Spending lowers the counts but never the lifetime total.
		state.TotalInfinityTokensEarned += Math.Max(0, active) + Math.Max(0, inactive);
		
		InfinityTokensLabel.text = state.ActiveInfinityTokens.MegaFormat() + (state.InactiveInfinityTokens > 0 ? " " + Constants.PURPLE_TEXT + "+" + state.InactiveInfinityTokens.MegaFormat() + "[-]" : string.Empty);
		
		// Active tokens raise DPS.
		HeroController.Instance.ReCalcDamage();
		
		foreach(PowerPanelItemController item in FindObjectsOfType<PowerPanelItemController>())
		{
			item.UpdateOnUserTokensChanged();
		}
	}
	
	public void UpdateInfinityGems(int gems, int heroIndex)
	{
		GameState state = DataController.Instance.CurrentGameState;
		state.Heroes[heroIndex].InfinityGems += gems;
		state.TotalGemsFound += gems;
		HeroController.Instance.ReCalcDamage();
	}
	
	public void UpdateDPSLabel()
	{
		GameState state = DataController.Instance.CurrentGameState;
		double dps = HeroController.Instance.CurrentDPS;
		DPSLabel.text = dps.MegaFormat();
		
		if (dps > state.MaxDPSEverReached)
		{
			state.MaxDPSEverReached = dps;
			AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.DPS);
		}
	}
	
	public void UpdateTapDamageLabel()
	{
		TapDamageLabel.text = HeroController.Instance.CurrentTapDamage.MegaFormat();
	}
	
	private void UpdateLevelProgressLabel()
	{
		int level = DataController.Instance.CurrentGameState.CurrentLevel;
		
		if (level == Constants.INFINITY_LEVEL)
		{
			LevelProgressLabel.text = string.Empty;
		}
		else if (Util.LevelIsABossLevel(level))
		{
			LevelProgressLabel.text = Mathf.CeilToInt(bossTimeLeft) + "s";
		}
		else
		{
			LevelProgressLabel.text = monstersKilledThisLevel + "/" + MonstersNeededForLevel();
		}
	}
	
	public void RemoveAds()
	{
		DataController.Instance.CurrentGameState.AdsRemoved = true;
		PlayerPrefs.SetInt(Constants.USER_PREF_ADS_REMOVED, 1);
	}
	
	// offline progress
	
	/// <summary>
	/// The heroes fight on through the time since the last save, which counts as idle time. With
	/// offline auto-advance they clear levels onward until the time runs out or a boss is too strong
	/// to beat in time; given its full time, a boss they can't beat sends them back to the level
	/// before, as a failed boss does. The time left is spent on one level. Each kill also takes the
	/// spawn pause. One pass per level, at most 1000 levels, so the work is bounded whatever the
	/// time away.
	/// </summary>
	private void ApplyOfflineProgress()
	{
		GameState state = DataController.Instance.CurrentGameState;
		if (state.SaveTime == DateTime.MinValue)
		{
			return;
		}
		
		Idle = true;
		
		double timeLeft = (DateTime.Now - state.SaveTime).TotalSeconds;
		int highestClearedBefore = state.HighestClearedLevel;
		double monsters = 0;
		double bosses = 0;
		double gold = 0;
		int level = state.CurrentLevel;
		bool autoAdvance = Util.OfflineAutoAdvanceEnabled();
		
		for (int i = 0; i < 1000 && autoAdvance; i++)
		{
			double timeToKill = Util.TimeToKillMonsterAtLevel(level, false);
			bool bossLevel = Util.LevelIsABossLevel(level);
			int needed = bossLevel ? 1 : MonstersNeededForLevel();
			double levelTime = needed * (timeToKill + Constants.DELAY_NEW_MONSTER_SPAWN);
			
			if ((bossLevel && timeToKill > Constants.TIME_ALLOWED_TO_KILL_BOSS) || levelTime > timeLeft)
			{
				break;
			}
			
			timeLeft -= levelTime;
			monsters += needed;
			bosses += bossLevel ? 1 : 0;
			gold += needed * Util.GoldForMonsterAtLevel(level, false, true)[0];
			RecordLevelCleared(level);
			level++;
		}
		
		// Only a boss fought for its whole time counts as failed.
		if (level > 1 && timeLeft >= Constants.TIME_ALLOWED_TO_KILL_BOSS && Util.LevelIsABossLevel(level) && Util.TimeToKillMonsterAtLevel(level, false) > Constants.TIME_ALLOWED_TO_KILL_BOSS)
		{
			level--;
		}
		
		double lastTimeToKill = Util.TimeToKillMonsterAtLevel(level, false);
		bool lastIsBoss = Util.LevelIsABossLevel(level);
		double kills = Math.Floor(timeLeft / (lastTimeToKill + Constants.DELAY_NEW_MONSTER_SPAWN));
		
		if (kills > 0 && !(lastIsBoss && lastTimeToKill > Constants.TIME_ALLOWED_TO_KILL_BOSS))
		{
			monsters += kills;
			bosses += lastIsBoss ? kills : 0;
			gold += kills * Util.GoldForMonsterAtLevel(level, false, true)[0];
			
			if (kills >= (lastIsBoss ? 1 : MonstersNeededForLevel()))
			{
				RecordLevelCleared(level);
			}
		}
		
		state.CurrentLevel = level;
		
		if (monsters <= 0)
		{
			return;
		}
		
		state.MonstersKilled += monsters;
		state.BossesKilled += (int)bosses;
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.MONSTERS_KILLED);
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.BOSSES_KILLED);
		UpdateGold(gold);
		
		string text = "WHILE YOU WERE AWAY YOUR HEROES DEFEATED " + Constants.GREEN_TEXT + monsters.MegaFormat() + (monsters > 1 ? " MONSTERS[-]" : " MONSTER[-]");
		if (bosses > 0)
		{
			text += ", " + Constants.GREEN_TEXT + bosses.MegaFormat() + (bosses > 1 ? " BOSSES[-]" : " BOSS[-]");
		}
		int levelsCleared = state.HighestClearedLevel - highestClearedBefore;
		if (levelsCleared > 0)
		{
			text += ", CLEARED " + Constants.GREEN_TEXT + levelsCleared + (levelsCleared > 1 ? " LEVELS[-]" : " LEVEL[-]");
		}
		text += " AND COLLECTED " + Constants.GOLD_TEXT + gold.MegaFormat() + Constants.TEXT_GOLD + "[-]!";
		
		NotificationController.Instance.SpawnGenericDialog("WELCOME BACK!", text, "GREAT!", null, null, null, MenuController.Instance.MenuUI);
	}
}
