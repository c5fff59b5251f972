using System;
using System.Collections.Generic;

[System.Serializable]
public class HeroDetails
{
	public int HeroUnlockedLevel;
	public int CurrentHeroLevel;
	public string HeroName;
	public string HeroIconSpriteName;
	public double HeroCost;
	public bool Hired;
	public bool Unlocked;

	public string HeroDescription;
	public string[] IntroDialog;
	public string[] DefeatedDialog;

	public List<SkillDetails> Skills = new List<SkillDetails>();

	public double DamageMultiplier = 1;		// Multiplies damage by this value, for convenience

	public int InfinityGems;

	// Constructor
	public HeroDetails( int heroUnlockedLevel, int currentHeroLevel, string heroName, double heroCost, bool unlocked, bool hired, List<SkillDetails> skills, string heroDescription, string[] introDialog, string[] defeatedDialog )
	{
		HeroUnlockedLevel = heroUnlockedLevel;
		// Unlike the ID-based icon, nothing here checks that currentHeroLevel is in range.
		CurrentHeroLevel = currentHeroLevel;
		HeroName = heroName;
		// Integer division groups heroes by unlock level in blocks of five: levels 0 to 4 give
		// "hero1", 5 to 9 give "hero2".
		HeroIconSpriteName = "hero" + (( heroUnlockedLevel / 5 ) + 1);
		HeroCost = heroCost;
		Unlocked = unlocked;
		Hired = hired;
		Skills = skills;
		HeroDescription = heroDescription;
		IntroDialog = introDialog;
		DefeatedDialog = defeatedDialog;
		InfinityGems = 0;
	}

	/// <summary>
	/// Parameterless constructor left for deserialization; it skips the icon name and leaves
	/// DamageMultiplier at 1.
	/// </summary>
	public HeroDetails(){ }
	
	public double DPS
	{
		get{
			// The getter always recomputes through Util.DPSForHero and overwrites the backing
			// field, so any value set is lost on the next read.
			dps = Util.DPSForHero( this );
			return dps;
		}
		
		set{
			dps = value;
		}
	}
	
	private double dps;
}
