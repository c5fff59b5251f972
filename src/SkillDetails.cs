/*
 * Describes one purchasable skill: its type, name, icon, effect value, cost, purchase state and
 * the hero level at which it unlocks.
 */
using UnityEngine;
using System;

[Serializable]

public class SkillDetails  {

	public SkillType SkillType;
	public string SkillName;
	public string IconSpriteName;
	public float SkillEffectValue;
	public bool Purchased;
	public double SkillCost;
	public int LevelUnlocked;
	public string SkillDescription;

	public SkillDetails(SkillType skillType, string skillName, string skillUnLockSpriteName, float skillFactor, bool skillPurchased, double skillCost, int triggeredOnHeroLevel, string skillDescription)
	{
		this.SkillType = skillType;
		this.SkillName = skillName;
		// The constructor parameters map onto differently named fields: skillUnLockSpriteName
		// becomes IconSpriteName, skillFactor becomes SkillEffectValue and triggeredOnHeroLevel
		// becomes LevelUnlocked.
		this.IconSpriteName = skillUnLockSpriteName;
		this.Purchased = skillPurchased;
		this.SkillCost = skillCost;
		this.LevelUnlocked = triggeredOnHeroLevel;
		this.SkillDescription = skillDescription;
		this.SkillEffectValue = skillFactor;
	}

}
