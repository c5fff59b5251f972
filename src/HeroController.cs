/*
 * Keeps one persistent instance that owns the side list of hero panel items and the combat numbers
 * derived from game state: DPS, tap damage, critical chance and multiplier, and the skill-driven
 * multipliers. AddHeroes rebuilds the list from unlocked heroes, then InitDamageNumbers resets
 * every multiplier and replays each purchased skill before ReCalcDamage sums hired heroes' DPS and
 * derives tap damage from it. Level-ups, hires and skill purchases report in through the methods
 * at the end, which update shared game-state counters, check achievements and recompute damage. A
 * half-second poll refreshes hero items and the skill button only when the player's gold has
 * changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroController : MonoBehaviour 
{
	
	/// <summary>
	/// Set by the first instance to wake; other controllers reach this object through it.
	/// </summary>
	public static HeroController Instance;
	
	public UIGrid SideGrid;
	public GameObject ButtonPrefab;
		
	// calculated values
	
	public double CurrentDPS;
	private double currentTapDamage;
	public double CurrentTapDamage;
		
	public double CriticalTapChance;
	public double CriticalTapDamageMultipler;
	public double AllHeroDPSMultiplier;
	public double TapDamageMultiplier;
	public double IncreaseTapDamageByPercentOfDPSMultiplier;
	public double GoldDroppedMultiplier;
		
	public List<HeroPanelItemController> HeroPanelItems;
	
	public UISprite SideGridSpacerSprite;
	
	private double lastSeenUserGoldAmount;
	
	/// <summary>
	/// The first instance survives scene loads; any later duplicate destroys its own GameObject, so
	/// only one controller ever holds the shared state.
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
		// Polls every 0.5 seconds from the first frame. The method is invoked by its name string,
		// so renaming UpdateOnUserGoldChanged would stop the poll without a compile error.
		InvokeRepeating("UpdateOnUserGoldChanged",0f, 0.5f);
	}
	
	public void ResetSidePanelAnchors()
	{
		// Both the parent panel and the grid widget have their anchors reset so their layout is
		// recomputed.
		SideGrid.transform.parent.GetComponent<UIPanel>().ResetAnchors();
		SideGrid.GetComponent<UIWidget>().ResetAnchors();
	}
	
	public void UpdateOnUserGoldChanged()
	{
		// Polls do nothing until AddHeroes has created the list.
		if (HeroPanelItems == null)
		{
			return;
		}
		
		double currentUserGoldAmount = DataController.Instance.CurrentGameState.CurrentGold;
		// An exact comparison skips the per-item refresh when gold is unchanged between polls.
		// Because lastSeenUserGoldAmount starts at 0, a first poll with 0 gold is skipped too.
		if (lastSeenUserGoldAmount == currentUserGoldAmount)
		{
			return;
		}
		
		lastSeenUserGoldAmount = currentUserGoldAmount;
		
		for (int i = 0; i < HeroPanelItems.Count; i++)
		{
			HeroPanelItemController item = HeroPanelItems[i];
			item.UpdateHeroViewStateIfNeeded();
		}
		
		// see if we have any available skills!
		MenuController.Instance.ShowBuySkillsButtonIfAvailable();
		
	}
	
	/// <summary>
	/// Walks every hero's skills in list order and buys each one that is affordable with the gold
	/// left at that moment, unlocked by the hero's current level and not yet bought. SkillPurchased
	/// deducts the cost, so an earlier skill can use up gold a later one needed.
	/// </summary>
	public void BuyAllPurchaseableSkills()
	{	
		foreach(HeroDetails hero in DataController.Instance.CurrentGameState.Heroes)
		{
			foreach(SkillDetails skill in hero.Skills)
			{
				if(DataController.Instance.CurrentGameState.CurrentGold >= skill.SkillCost && skill.LevelUnlocked <= hero.CurrentHeroLevel && !skill.Purchased)
				{
					SkillPurchased(skill, hero);
					
					// reset the side grid buttons for any which are affected by a change in Gold
					foreach(HeroPanelItemController item in HeroPanelItems)
					{
						item.UpdateOnUserGoldChanged();
					}
				}
			}
		}
		
		// Hidden whether or not anything was bought.
		MenuController.Instance.BuyAllSkillsButton.SetActive(false);
	}
	
	public void AddHeroes()
	{
		RemoveAllSidePanelItems();
		HeroPanelItems = new List<HeroPanelItemController>();
		
		// Each unlocked hero triggers AddHeroForLevel with its unlock level, which adds every hero
		// sharing that level.
		foreach(HeroDetails hero in DataController.Instance.CurrentGameState.Heroes)
		{
			if(hero.Unlocked)
			{
				AddHeroForLevel(hero.HeroUnlockedLevel);
			}
		}
		
		// Restores the hero row height; InfinityController switches the grid to the power row
		// height while guardian powers are shown.
		SideGrid.cellHeight = Constants.SIDE_GRID_HERO_CELL_SIZE;
		SideGrid.Reposition();
		
		// Rebuilds every multiplier from purchased skills after the panel is rebuilt.
		InitDamageNumbers();
	}
	
	public void RemoveAllSidePanelItems()
	{	
		HeroPanelItems.Clear();
		
		List<Transform> children = SideGrid.GetChildList();
		foreach(Transform child in children)
		{
			// The spacer sprite is also a grid child and is kept; only panel items are destroyed.
			if(child.gameObject != SideGridSpacerSprite.gameObject)
			{
				// DestroyImmediate removes the children at once, whereas Destroy waits until the
				// end of the frame, so Reposition below lays out the grid without them.
				DestroyImmediate(child.gameObject);
			}
		}
			
		SideGrid.Reposition();
		SideGrid.GetComponent<UIWidget>().ResetAnchors();

		InitDamageNumbers();
	}
	
	public IEnumerator ScrollHeroesToBottom()
	{
		// Waits 0.1 s before resizing the spacer and measuring the grid.
		yield return new WaitForSeconds(0.1f);
		UpdateSpacerSprite();
		
		SideGrid.Reposition();	

		// scroll to see the last one!
		
		Bounds gridBounds = NGUIMath.CalculateRelativeWidgetBounds(SideGrid.transform);
		Vector2 gridSize = SideGrid.GetComponent<UIWidget>().localSize;

		// Scrolls only when content is taller than the visible grid. Example: content 900 high,
		// grid 600 high, so the panel springs 300 units up at strength 20.
		if(gridBounds.size.y > gridSize.y)
		{
			GameObject heroesPanel = SideGrid.transform.parent.gameObject;
			SpringPanel.Begin(heroesPanel, new Vector3(heroesPanel.transform.localPosition.x, heroesPanel.transform.localPosition.y + gridBounds.size.y - gridSize.y,0),20f);
		}
		
	}
	
	public void UpdateSpacerSprite()
	{
		// The spacer is half a row high, truncated to int: a cellHeight of 150 gives 75.
		SideGridSpacerSprite.SetRect(0,0,SideGridSpacerSprite.localSize.x, (int)(SideGrid.cellHeight*0.5f));
	}
	
	public void AddHeroForLevel(int unlockLevel)
	{
		// Every hero whose unlock level matches is unlocked and added, so one call can add several
		// items.
		for (int i = 0; i < DataController.Instance.CurrentGameState.Heroes.Count; i++)
		{
			HeroDetails hero = DataController.Instance.CurrentGameState.Heroes[i];
			if (unlockLevel == hero.HeroUnlockedLevel)
			{
				hero.Unlocked = true;
				HeroPanelItemController heroPanelItem = NGUITools.AddChild(SideGrid.gameObject, ButtonPrefab).GetComponent<HeroPanelItemController>();
				heroPanelItem.InitWithHeroDetails(hero, this);
				// The zero-padded level prefix makes names compare in level order: level 25 gives
				// "000025", which sorts before "000100".
				heroPanelItem.transform.name = hero.HeroUnlockedLevel.ToString("d6") + hero.HeroName;
				HeroPanelItems.Add(heroPanelItem);
			}
		}
		
		UpdateSpacerSprite();
		SideGrid.Reposition();
	}
	
	/// <summary>
	/// Returns a two-element array: [0] is the hit damage, [1] is 1 for a critical hit and 0
	/// otherwise. Example: tap damage 100, multiplier 10, critical roll gives 1000, then a random
	/// factor of 0.9 to 1.1 gives 900 to 1100.
	/// </summary>
	public double[] GetHitValues()
	{
		double wasCrit = 0;
		double tapHitValue = CurrentTapDamage;
		
		// The chance is a fraction: 0.02 gives about a 2% critical rate.
		if(Random.value < CriticalTapChance)
		{
			wasCrit = 1;
			tapHitValue = tapHitValue * CriticalTapDamageMultipler;
		}
			
		tapHitValue = tapHitValue*(Random.Range(0.9f,1.1f));
		
		double[] hitValues = {tapHitValue, wasCrit};
		return hitValues;
	}
	
	/// <summary>
	/// Every multiplier is reset to its base before purchased skills are replayed, because
	/// UpdateMultipliersWithSkill multiplies onto the current value; replaying without the reset
	/// would compound each skill again.
	/// </summary>
	public void InitDamageNumbers()
	{
		CurrentDPS = 0;
		
		CriticalTapChance = Constants.BASE_CRIT_CHANCE;
		CriticalTapDamageMultipler = Constants.BASE_CRIT_DAMAGE_MULTIPLIER;
		AllHeroDPSMultiplier = 1.0;
		TapDamageMultiplier = 1.0;
		IncreaseTapDamageByPercentOfDPSMultiplier = 1.0;
		GoldDroppedMultiplier = 1.0;
		
		// Every hero must be back to 1 before any skill is applied, since all-hero skills also
		// scale other heroes' multipliers.
		foreach(HeroDetails hero in DataController.Instance.CurrentGameState.Heroes)
		{
			hero.DamageMultiplier = 1.0;
		}
			
		foreach(HeroDetails hero in DataController.Instance.CurrentGameState.Heroes)
		{
			foreach(SkillDetails skill in hero.Skills)
			{	
				if (skill.Purchased)
				{
					UpdateMultipliersWithSkill(skill, hero);
				}
			}
		}
		
		ReCalcDamage();
	}
	
	/// <summary>
	/// Percentage skills multiply (1 + value) onto their multiplier, so they compound: two 10%
	/// skills give 1.1 × 1.1 = 1.21. Critical chance and critical multiplier add the value
	/// directly. Unknown skill types change nothing.
	/// </summary>
	private void UpdateMultipliersWithSkill(SkillDetails skill, HeroDetails hero)
	{
		switch (skill.SkillType)
		{
			case SkillType.INCREASE_ALL_HERO_PERCENT_DPS	: 
				AllHeroDPSMultiplier = AllHeroDPSMultiplier * (1f + skill.SkillEffectValue);
				
				foreach(HeroDetails someHero in DataController.Instance.CurrentGameState.Heroes)
				{
					// Each hero's own multiplier carries this skill as well as the global tracker.
					someHero.DamageMultiplier = someHero.DamageMultiplier * (1f + skill.SkillEffectValue);
				}
				break;
			case SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT	: 
				TapDamageMultiplier = TapDamageMultiplier * (1f + skill.SkillEffectValue);
				break;
			case SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS	: 
				IncreaseTapDamageByPercentOfDPSMultiplier = IncreaseTapDamageByPercentOfDPSMultiplier * (1f + skill.SkillEffectValue);
				break;
			case SkillType.INCREASE_CRITICAL_TAP_CHANCE	: 
				CriticalTapChance = CriticalTapChance + skill.SkillEffectValue;
				break;
			case SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER	: 
				CriticalTapDamageMultipler = CriticalTapDamageMultipler + skill.SkillEffectValue;
				break;
			case SkillType.INCREASE_HERO_PERCENT_DPS : 
				hero.DamageMultiplier = hero.DamageMultiplier * (1f + skill.SkillEffectValue);
				break;
			case SkillType.INCREASE_PERCENT_GOLD_DROPPED : 
				GoldDroppedMultiplier = GoldDroppedMultiplier * (1f + skill.SkillEffectValue);
				break;
			default	: break;
		}
	}
	
	public void ReCalcDamage()
	{
		// In debug mode the fixed debug numbers replace both values, and the labels are not
		// refreshed.
		if (DataController.Instance.debugMode && DataController.Instance.debugDamageNumbers)
		{
			CurrentDPS = DataController.Instance.debugDPS;
			CurrentTapDamage = DataController.Instance.debugTapDamage;
			return;
		}
		
		CurrentDPS = 0;
		
		// Only hired heroes count toward DPS.
		foreach(HeroDetails hero in DataController.Instance.CurrentGameState.Heroes)
		{
			if (hero.Hired)
			{
				CurrentDPS += hero.DPS;
			}
		}
		
		GameController.Instance.UpdateDPSLabel();
		
		// CurrentDPS must be summed first, because CalcTapDamage adds a share of it.
		CurrentTapDamage = CalcTapDamage();
		
		GameController.Instance.UpdateTapDamageLabel();
	}
	
	/// <summary>
	/// Worked trace, taking base plus achievement bonus as 1: hired first hero at level 10 adds 9
	/// (10); TapDamageMultiplier 1.5 gives 15; a DPS-share multiplier of 1.05 with DPS 200 adds 10
	/// (25); a power benefit of 0.2 gives 30. Results below 1 are raised to 1.
	/// </summary>
	public double CalcTapDamage()
	{
		double tapDamage = Constants.BASE_TAP_DAMAGE + AchievementsController.Instance.AchievementTapDamageBonus;
		
		// Heroes[0] is treated as the tapping hero, so the hero list must not be empty.
		HeroDetails tappingHero = DataController.Instance.CurrentGameState.Heroes[0];
		tapDamage = tapDamage + (tappingHero.Hired ? (tappingHero.CurrentHeroLevel - 1) : 0); // adds level as baseline
		
		if (TapDamageMultiplier > 0)
		{
			tapDamage = tapDamage * TapDamageMultiplier;
		}
			
		if(IncreaseTapDamageByPercentOfDPSMultiplier > 0)
		{
			// Only the part above 1 counts, so 1.05 adds 5% of DPS and the starting value of 1
			// adds nothing.
			tapDamage = tapDamage + ((IncreaseTapDamageByPercentOfDPSMultiplier - 1) * CurrentDPS); 
		}
		
		float extraPercentTapDamage = Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_TAP_DAMAGE);
		tapDamage = (1f + extraPercentTapDamage) * tapDamage;

		if (tapDamage < 1)
		{
			tapDamage = 1;
		}
		
		return tapDamage;
	}
	
	// notification stuff
	
	public void HeroLevelledUp(HeroDetails hero, int levelsBought)
	{
		// Adds the levels to the lifetime total, raises the highest-level record if beaten, checks
		// both level achievements and recomputes damage before logging the event.
		DataController.Instance.CurrentGameState.HeroLevelsBought += levelsBought;
		
		if (hero.CurrentHeroLevel > DataController.Instance.CurrentGameState.HighestHeroLevelEver)
		{
			DataController.Instance.CurrentGameState.HighestHeroLevelEver = hero.CurrentHeroLevel;
		}
		
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.HEROES_LEVELLED);
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.HERO_LEVELLED);
		
		ReCalcDamage();
		
		Flurry.LogEvent (
			"HERO_LEVELLED_UP",
			new Dictionary<string, string> 
			{
			        { "Level", string.Empty + hero.CurrentHeroLevel },
			        { "Hero", hero.HeroName }
			});
	}
	
	public void HeroHired(HeroDetails hero)
	{
		// The tutorial dialog appears only for the hero at index 1, and only before the player has
		// ever gone infinite.
		if (hero == DataController.Instance.CurrentGameState.Heroes[1] && DataController.Instance.CurrentGameState.TimesGoneInfinite == 0)
		{
			NotificationController.Instance.SpawnSyravelDialog(new string[]{"A WISE MOVE! NOW YOU'VE HIRED " + hero.HeroName + " HE'LL HELP YOU FIGHT.",
				"SEE THE NUMBER NEXT TO THE SWORD AT THE TOP OF THE SCREEN?",
				"THAT'S HOW MUCH DAMAGE PER SECOND ALL YOUR HEROES WILL DO FOR YOU.",
				"LEVEL UP HEROES AND THEY'LL DO MORE DPS."}, 1, null);
		}
		
		ReCalcDamage();
		
		Flurry.LogEvent (
			"HERO_HIRED",
			new Dictionary<string, string> 
			{
		      	{ "Hero", hero.HeroName }
			});
	}
	
	/// <summary>
	/// No affordability or unlock check is made here; callers such as BuyAllPurchaseableSkills do
	/// it. Gold is deducted before the skill is marked bought and applied.
	/// </summary>
	public void SkillPurchased(SkillDetails skill, HeroDetails hero)
	{
		DataController.Instance.CurrentGameState.HeroSkillsBought++;
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.SKILLS_TRAINED);
		
		GameController.Instance.UpdateGold(-(skill.SkillCost));
		
		skill.Purchased = true;
		// Only this skill is applied onto the current multipliers. Multiplication order does not
		// matter, so the result matches a full InitDamageNumbers replay.
		UpdateMultipliersWithSkill(skill, hero);
		
		// reset the side grid buttons for any which are affected by a change in DPS
		foreach(HeroPanelItemController item in HeroPanelItems)
		{
			item.UpdateHeroViewState();
		}
		
		ReCalcDamage();
		
		Flurry.LogEvent (
			"SKILL_TRAINED",
			new Dictionary<string, string> 
			{
				{ "Skill", skill.SkillName }
			});
	}
	
}
