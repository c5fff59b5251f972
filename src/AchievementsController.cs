/*
 * Keeps one persistent list of achievements, unlocks each one when a counter in the current game
 * state reaches its threshold, and folds the unlocked rewards into a DPS multiplier and a flat tap
 * damage bonus for the hero. InitializeAchievements must run first: it builds the list, re-derives
 * every unlock from saved stats without banners, recomputes the rewards and rebuilds the button
 * grid. Until then the list is null and CheckAchievementGranted just returns false. After that,
 * CheckAchievementGranted is called with one trigger type; it unlocks matching achievements, shows
 * a banner and logs an analytics event for each, then recomputes the rewards, which makes
 * HeroController recalculate damage.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class AchievementsController : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to run Awake; every later copy destroys itself, so all callers
	/// share this one object.
	/// </summary>
	public static AchievementsController Instance;
	
	/// <summary>
	/// Null until InitializeAchievements calls LoadAchievements. The order set there is also the
	/// order of buttons in the grid.
	/// </summary>
	public List<AchievementDetails> Achievements;
	
	/// <summary>
	/// Sum of all unlocked TAP_DAMAGE rewards. Like the multiplier below, it is rebuilt from
	/// scratch by UpdateAchievementBenefits, so setting it from outside lasts only until the next
	/// unlock.
	/// </summary>
	public int AchievementTapDamageBonus;
	/// <summary>
	/// Product of (1 + reward) over all unlocked DPS_PERCENT achievements; it stays 1.0 when none
	/// are unlocked.
	/// </summary>
	public double AchievementsDPSMultiplier = 1.0f;
	
	public UIGrid AchievementsGrid;
	/// <summary>
	/// Instantiated once per achievement; it must carry an AchievementButtonController component,
	/// which UpdateAchievementsWindow reads without a null check.
	/// </summary>
	public GameObject AchievementsButtonPrefab;
	
	public UILabel AchievementTitleLabel;
	public UILabel AchievementDescriptionLabel;
	
	#region monobehaviour
	
	/// <summary>
	/// Singleton setup: the first instance survives scene loads and any later duplicate is removed.
	/// </summary>
	void Awake()
	{
		if(Instance == null)
		{
		    DontDestroyOnLoad(gameObject);
		    Instance = this;
		}
		else if(Instance != this)
		{
		    // Destroys the whole duplicate GameObject, not just this component, so any other
		    // components on it go too.
		    Destroy(gameObject);
		}
	}
	#endregion
	
	/// <summary>
	/// Checks only locked achievements whose trigger matches triggerType. It returns true when at
	/// least one was unlocked during this call, including TAP_DAMAGE ones despite the flag's name.
	/// It needs CurrentGameState to be loaded, since UnlockIfAchieved reads it.
	/// </summary>
	public bool CheckAchievementGranted(AchievementRewardedByType triggerType)
	{
		
		if(Achievements == null ||
			DataController.Instance.CurrentGameState == null)
			return false;
		
		bool dpsHasChanged = false;
		
		for(int i=0; i<Achievements.Count; i++)
		{
			AchievementDetails a = Achievements[i];
			// Skipping unlocked entries means each banner and analytics event fires at most once
			// per loaded list. Entries already unlocked by InitializeAchievements never produce a
			// banner.
			if(!a.Unlocked && a.AchievementRewardedByType == triggerType)
			{
				UnlockIfAchieved(a);
				
				if(a.Unlocked)
				{
					dpsHasChanged = true;
					NotificationController.Instance.SpawnAchievementBanner(a);
					// Sends the achievement name as the "Achievement" parameter of a Flurry event.
					Flurry.LogEvent("ACHIEVEMENT_GAINED", new Dictionary<string, string>()
					{
						{"Achievement", a.AchievementName}
					});
				}
			}
		}
		
		// Rewards and hero damage are recomputed only if something unlocked, so calls that change
		// nothing stay cheap.
		if(dpsHasChanged)
			UpdateAchievementBenefits();
		
		return dpsHasChanged;
	}
	
	/// <summary>
	/// Rebuilds both reward totals from the full list. Percentages compound: HOARDER (0.01) plus
	/// SAVVY SAVER (0.02) gives 1.01 × 1.02 = 1.0302, not 1.03. Tap bonuses add, and each value is
	/// truncated to int before summing.
	/// </summary>
	private void UpdateAchievementBenefits()
	{
		// Resetting first keeps repeated calls from compounding the multiplier on top of its
		// previous value.
		AchievementsDPSMultiplier = 1.0f;
		AchievementTapDamageBonus = 0;
		
		for(int i=0; i<Achievements.Count; i++)
		{
			AchievementDetails a = Achievements[i];
			
			if(a.Unlocked && a.AchievementRewardType == AchievementRewardType.DPS_PERCENT)
			{
				AchievementsDPSMultiplier *= (1 + a.AchievementRewardValue);
			}
			else if(a.Unlocked && a.AchievementRewardType == AchievementRewardType.TAP_DAMAGE)
			{
				AchievementTapDamageBonus += (int)a.AchievementRewardValue;
			}
		}
		
		// Runs after both totals are final, so the hero's recalculation sees the new values.
		HeroController.Instance.ReCalcDamage();
		
	}
	
	/// <summary>
	/// Rebuilding the list discards any earlier Unlocked flags, so unlock state comes purely from
	/// the counters in CurrentGameState. That state must be non-null here, because UnlockIfAchieved
	/// dereferences it without the check CheckAchievementGranted makes.
	/// </summary>
	public void InitializeAchievements()
	{
		LoadAchievements();
		
		for(int i=0; i<Achievements.Count; i++)
		{
			AchievementDetails a = Achievements[i];
			// Clears the flag before re-testing, so the result depends only on the current stats.
			a.Unlocked = false;
			UnlockIfAchieved(a);
		}
		
		UpdateAchievementBenefits();
		
		// Resets the detail panel to its prompt, since any previous selection may point at a
		// button that is about to be destroyed.
		AchievementTitleLabel.text = string.Empty;
		AchievementDescriptionLabel.text = "SELECT AN ACHIEVEMENT TO VIEW DETAILS";
		
		UpdateAchievementsWindow();
	}
	
	/// <summary>
	/// Replaces every button in the grid with fresh ones built from the current list, so unlock
	/// colours shown by the buttons reflect the latest state.
	/// </summary>
	public void UpdateAchievementsWindow()
	{
		List< Transform > childTransforms = AchievementsGrid.GetChildList();
		
		for (int i = 0; i < childTransforms.Count; i++)
		{
	        Transform childTransform = childTransforms[i];
	        // DestroyImmediate removes the children at once. Unity's Destroy waits until the end
	        // of the frame, so the Reposition and new children below would still see the old
	        // buttons.
	        DestroyImmediate(childTransform.gameObject);
	    }
		
		AchievementsGrid.Reposition();
		int counter = 0;
		
		for(int i=0; i<Achievements.Count; i++)
		{
			AchievementDetails ad = Achievements[i];
			
			GameObject go = NGUITools.AddChild(AchievementsGrid.gameObject, AchievementsButtonPrefab);
			AchievementButtonController rbc = go.GetComponent<AchievementButtonController>();
			
			rbc.InitWithAchievementDetails(ad);
			
			// Zero-padded names keep string order equal to list order: the eighth button is
			// "000007", which sorts before "000010", whereas "7" would sort after "10".
			go.name = counter.ToString("d6");
			counter++;
		}
		
		// Lays out the newly added children; the earlier Reposition only ran on the emptied grid.
		AchievementsGrid.Reposition();
	}
	
	/// <summary>
	/// Button click handler. It reads UIButton.current, which NGUI sets only while a click is being
	/// dispatched, and expects the clicked button to be a direct child of the object holding the
	/// AchievementButtonController.
	/// </summary>
	public void AchievementButtonSelected()
	{
		AchievementButtonController rbc = UIButton.current.transform.parent.GetComponent<AchievementButtonController>();
		
		// The title is prefixed with the green colour constant when unlocked and the red one
		// otherwise.
		AchievementTitleLabel.text = (rbc.AchievementDetails.Unlocked ? Constants.GREEN_TEXT : Constants.RED_TEXT) + rbc.AchievementDetails.AchievementName;
		AchievementDescriptionLabel.text = rbc.AchievementDetails.AchievementDescription + " " + rbc.AchievementDetails.AchievementBenefitDescription;
		
	}
	
	/// <summary>
	/// Compares the one stat that matches the achievement's trigger type against its threshold;
	/// reaching the threshold exactly also counts. It only ever sets Unlocked to true. For example,
	/// with BossesKilled at 100, BOSSED (10) and TRIUMPHANT (100) unlock but VICTORIOUS (1000) does
	/// not.
	/// </summary>
	private void UnlockIfAchieved(AchievementDetails a)
	{
		switch(a.AchievementRewardedByType)
		{
		case AchievementRewardedByType.BOSSES_KILLED:
			if(DataController.Instance.CurrentGameState.BossesKilled >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND:
			if(DataController.Instance.CurrentGameState.MaxCriticalTapsPerSecond >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.DPS:
			if(DataController.Instance.CurrentGameState.MaxDPSEverReached >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.GOLD_COLLECTED:
			if(DataController.Instance.CurrentGameState.TotalGoldEarned >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		// HEROES_LEVELLED counts all hero levels bought, while HERO_LEVELLED below uses the
		// highest level any one hero has reached.
		case AchievementRewardedByType.HEROES_LEVELLED:
			if(DataController.Instance.CurrentGameState.HeroLevelsBought >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.LEVEL_CLEARED:
			if(DataController.Instance.CurrentGameState.HighestLevelEverCleared >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.MONSTERS_KILLED:
			if(DataController.Instance.CurrentGameState.MonstersKilled >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.SKILLS_TRAINED:
			if(DataController.Instance.CurrentGameState.HeroSkillsBought >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.TAPS_PER_SECOND:
			if(DataController.Instance.CurrentGameState.MaxTapsPerSecond >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.TAPS_TAPPED:
			if(DataController.Instance.CurrentGameState.TapsMade >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.GONE_INFINITE:
			if(DataController.Instance.CurrentGameState.TimesGoneInfinite >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
		case AchievementRewardedByType.HERO_LEVELLED:
			if(DataController.Instance.CurrentGameState.HighestHeroLevelEver >= a.ValueNeededForAchievement)
				a.Unlocked = true;
			break;
			
		// A trigger type with no case here only logs a warning, and the achievement stays locked
		// forever.
		default:
			Debug.LogWarning("AchievementRewardedByType not implemented: " + a.AchievementRewardedByType);
			break;
		}
	}
	
	/// <summary>
	/// Builds the fixed achievement table, grouped by trigger type with rising thresholds.
	/// DPS_PERCENT rewards are fractions fed into the multiplier, so 0.05 adds 5%, and TAP_DAMAGE
	/// rewards are flat amounts added to the tap bonus.
	/// </summary>
	private void LoadAchievements()
	{
		// A new list replaces any earlier one along with its unlock flags, which is why
		// InitializeAchievements re-tests every entry afterwards.
		Achievements = new List<AchievementDetails>();
		
		{// gold collected xx 7
			// Gold thresholds go up to 5e102 and are compared against TotalGoldEarned.
			Achievements.Add(new AchievementDetails("HOARDER", "zoom_3", 500000, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("SAVVY SAVER", "zoom_3", 5e12, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("MONEYBAGS", "zoom_3", 5e30, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("MIDAS TOUCH", "zoom_3", 5e48, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.04));
			Achievements.Add(new AchievementDetails("GILDED", "zoom_3", 5e66, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("SOLID GOLD", "zoom_3", 5e84, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.07));
			Achievements.Add(new AchievementDetails("MASTER OF COIN", "zoom_3", 5e102, AchievementRewardedByType.GOLD_COLLECTED, AchievementRewardType.DPS_PERCENT, 0.1));

		}

		{//levels cleared xx 8
		
			Achievements.Add(new AchievementDetails("LEVEL CLEARER", "triumphal_fist", 10, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("FOCUSED", "triumphal_fist", 25, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("DEDICATION", "triumphal_fist", 50, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("LOOPER", "triumphal_fist", 100, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.04));
			Achievements.Add(new AchievementDetails("POWER LEVELLED", "triumphal_fist", 150, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("SEEN IT ALL", "triumphal_fist", 300, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.06));
			Achievements.Add(new AchievementDetails("MASTER OF LEVELS", "triumphal_fist", 500, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.07));
			Achievements.Add(new AchievementDetails("LEVEL COLOSSUS", "triumphal_fist", 1000, AchievementRewardedByType.LEVEL_CLEARED, AchievementRewardType.DPS_PERCENT, 0.1));
		}
		
		{//DPS xx 10
			// DPS thresholds are checked against the highest DPS ever reached, not the current
			// DPS, so a later drop in DPS does not affect them.
			Achievements.Add(new AchievementDetails("POWERFUL", "anger_titan", 1000, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("BRUTAL", "anger_titan", 1e6, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("WEAPONIZED", "anger_titan", 1e12, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("EVISCERATOR", "anger_titan", 1e23, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("WEAPONIZED", "anger_titan", 1e34, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("MEGATON", "anger_titan", 1e45, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("ANNIHILATOR", "anger_titan", 1e56, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("ENDER", "anger_titan", 1e67, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("APOCALYPTIC", "anger_titan", 1e78, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("CATACLYSM", "anger_titan", 1e89, AchievementRewardedByType.DPS, AchievementRewardType.DPS_PERCENT, 0.05));
		
		}
		
		{//TAPS PER SECOND xx 4
		
			// These rewards go to the flat tap bonus, not the multiplier; unlocking all four adds
			// 1 + 1 + 2 + 3 = 7.
			Achievements.Add(new AchievementDetails("TWITCH!", "cleanse", 14, AchievementRewardedByType.TAPS_PER_SECOND, AchievementRewardType.TAP_DAMAGE, 1));
			Achievements.Add(new AchievementDetails("FURIOUS", "cleanse", 20, AchievementRewardedByType.TAPS_PER_SECOND, AchievementRewardType.TAP_DAMAGE, 1));
			Achievements.Add(new AchievementDetails("MULTI POINT ATTACKS", "cleanse", 28, AchievementRewardedByType.TAPS_PER_SECOND, AchievementRewardType.TAP_DAMAGE, 2));
			Achievements.Add(new AchievementDetails("FINGER OF THE GODS", "cleanse", 36, AchievementRewardedByType.TAPS_PER_SECOND, AchievementRewardType.TAP_DAMAGE, 3));
		}
		
		{//CRITICAL TAPS PER SECOND xx 3
			// Checked against the best critical taps per second ever recorded, so one short burst
			// is enough to unlock.
			Achievements.Add(new AchievementDetails("EFFECTIVE", "flame_strike", 3, AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("VIOLENT", "flame_strike", 5, AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("ULTRA VIOLENT", "flame_strike", 10, AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND, AchievementRewardType.DPS_PERCENT, 0.05));
		}
		
		{//BOSSES KILLED xx 4
			Achievements.Add(new AchievementDetails("BOSSED", "juggernaut", 10, AchievementRewardedByType.BOSSES_KILLED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("TRIUMPHANT", "juggernaut", 100, AchievementRewardedByType.BOSSES_KILLED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("VICTORIOUS", "juggernaut", 1000, AchievementRewardedByType.BOSSES_KILLED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("WINNING!", "juggernaut", 10000, AchievementRewardedByType.BOSSES_KILLED, AchievementRewardType.DPS_PERCENT, 0.1));

		}
		
		{//TAPS MADE xx 7
			// Checked against the running total of taps made.
			Achievements.Add(new AchievementDetails("TAP TAP TAP", "2hblade__mage_robe", 1000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("LOCAL TAP HERO", "2hblade__mage_robe", 10000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("TAP STAR", "2hblade__mage_robe", 50000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("SIR TAPS A LOT", "2hblade__mage_robe", 100000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.04));
			Achievements.Add(new AchievementDetails("FINGERS MCGEE", "2hblade__mage_robe", 250000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("CALLOUSED KING", "2hblade__mage_robe", 1000000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.07));
			Achievements.Add(new AchievementDetails("PROSTHETICS", "2hblade__mage_robe", 10000000, AchievementRewardedByType.TAPS_TAPPED, AchievementRewardType.DPS_PERCENT, 0.1));
		}
		
		{//HEROS LEVELLED xx 5
			Achievements.Add(new AchievementDetails("LEVELLED UP", "cahorash_4", 100, AchievementRewardedByType.HEROES_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("HERO LOVE", "cahorash_4", 1000, AchievementRewardedByType.HEROES_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("POWER LEVELLER", "cahorash_4", 100000, AchievementRewardedByType.HEROES_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("POWERFUL HEROES", "cahorash_4", 500000, AchievementRewardedByType.HEROES_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("DEJA VU", "cahorash_4", 1000000, AchievementRewardedByType.HEROES_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.05));
		}
		
		{//MONSTERS KILLED xx 7
			// The last threshold is 1e9 kills, compared against MonstersKilled.
			Achievements.Add(new AchievementDetails("SLAYER", "scull_mace", 100, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("FEARED", "scull_mace", 1000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("MASSACRE", "scull_mace", 10000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("WIPED OUT", "scull_mace", 100000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("EXTINCTION LEVEL EVENT", "scull_mace", 1000000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("SO MANY DEAD", "scull_mace", 10000000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.07));
			Achievements.Add(new AchievementDetails("MILD REGRET", "scull_mace", 1000000000, AchievementRewardedByType.MONSTERS_KILLED, AchievementRewardType.DPS_PERCENT, 0.1));
		}
		
		{//SKILLS TRAINED xx 4
			// Checked against HeroSkillsBought, the number of hero skills bought.
			Achievements.Add(new AchievementDetails("SKILLED", "airness", 10, AchievementRewardedByType.SKILLS_TRAINED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("SUPER SKILLED", "airness", 100, AchievementRewardedByType.SKILLS_TRAINED, AchievementRewardType.DPS_PERCENT, 0.02));
			Achievements.Add(new AchievementDetails("ULTRA SKILLED", "airness", 500, AchievementRewardedByType.SKILLS_TRAINED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("DEDICATED TO SKILL", "airness", 1000, AchievementRewardedByType.SKILLS_TRAINED, AchievementRewardType.DPS_PERCENT, 0.05));
		}
		
		{//GONE INFINITE xx 4
			// Also flat tap damage; unlocking all four adds 1 + 5 + 20 + 100 = 126.
			Achievements.Add(new AchievementDetails("TO INFINITY AND ... BACK", "concentration", 1, AchievementRewardedByType.GONE_INFINITE, AchievementRewardType.TAP_DAMAGE, 1));
			Achievements.Add(new AchievementDetails("TRILLION YARD STARE", "concentration", 5, AchievementRewardedByType.GONE_INFINITE, AchievementRewardType.TAP_DAMAGE, 5));
			Achievements.Add(new AchievementDetails("THE GREAT BLACK BEYOND", "concentration", 10, AchievementRewardedByType.GONE_INFINITE, AchievementRewardType.TAP_DAMAGE, 20));
			Achievements.Add(new AchievementDetails("DARKNESS DESTROYED", "concentration", 50, AchievementRewardedByType.GONE_INFINITE, AchievementRewardType.TAP_DAMAGE, 100));
		}
		
		{//HIGHEST HERO LEVEL xx 5
			// Compared against HighestHeroLevelEver, so reaching 500 with a single hero unlocks
			// the first two at once.
			Achievements.Add(new AchievementDetails("RENEWED STRENGTH", "barbar_with_hammer", 200, AchievementRewardedByType.HERO_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.01));
			Achievements.Add(new AchievementDetails("HALF A TITAN", "barbar_with_hammer", 500, AchievementRewardedByType.HERO_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.03));
			Achievements.Add(new AchievementDetails("CHOMPY'S REVENGE", "barbar_with_hammer", 1000, AchievementRewardedByType.HERO_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.05));
			Achievements.Add(new AchievementDetails("AMONGST THE GIANTS", "barbar_with_hammer", 2000, AchievementRewardedByType.HERO_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.07));
			Achievements.Add(new AchievementDetails("MOUNTAIN", "barbar_with_hammer", 5000, AchievementRewardedByType.HERO_LEVELLED, AchievementRewardType.DPS_PERCENT, 0.1));
		}
	}
}
