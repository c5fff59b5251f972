/*
 * Serializable record of one hero's unlock level, current level, cost, dialog, skills, damage
 * multiplier and gems. Its DPS property recomputes the value through Util.DPSForHero on every read
 * and caches the result in a private field.
 */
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
	public HeroDetails( int bossLevel, int heroLevel, string heroName, double levelUpCost, bool isUnlocked, bool isEmployed, List<SkillDetails> skillDetails, string landingPageText, string[] bossLockedText, string[] bossUnlockedText )
	{
		HeroUnlockedLevel = bossLevel;
		// Unlike the ID-based icon, nothing here checks that heroLevel is in range.
		CurrentHeroLevel = heroLevel;
		HeroName = heroName;
		// Integer division groups bosses in blocks of five, so bossLevel 0 to 4 gives "hero1" and
		// bossLevel 12 gives "hero3".
		HeroIconSpriteName = "hero" + (( bossLevel / 5 ) + 1);
		HeroCost = levelUpCost;
		Unlocked = isUnlocked;
		Hired = isEmployed;
		Skills = skillDetails;
		HeroDescription = landingPageText;
		IntroDialog = bossLockedText;
		DefeatedDialog = bossUnlockedText;
		InfinityGems = 0;
	}

	/// <summary>
	/// This parameterless constructor leaves every field at its default, apart from the initialized
	/// Skills list and a DamageMultiplier of 1.
	/// </summary>
	public HeroDetails(){ }
	
	public double DPS
	{
		get{
			dps = Util.DPSForHero( this );
			return dps;
		}
		
		// A value stored here is replaced by the next read of DPS, which recomputes it.
		set{
			dps = value;
		}
	}
	
	private double dps;
}
