/*
 * Holds one achievement's target, reward and unlock flag, and builds its two display strings once,
 * at construction. The constructor copies the raw values, then calls MakeDescription, which picks
 * a sentence from AchievementRewardedByType and ValueNeededForAchievement. It then calls
 * MakeBenefitDescription, which picks reward text from AchievementRewardType and
 * AchievementRewardValue. Both results are stored in public fields, so changing the target or
 * reward values afterwards does not refresh the text.
 */
using UnityEngine;

// Class designed to hold details of a single achievement
// This class could also be made a struct
public class AchievementDetails 
{
	public string AchievementName;
	public string AchievementIconName;
	public string AchievementDescription;
	public AchievementRewardedByType AchievementRewardedByType;
	public AchievementRewardType AchievementRewardType;
	public double ValueNeededForAchievement;
	public string AchievementBenefitDescription;
	public double AchievementRewardValue;
	public bool Unlocked;

	// Constructor
	public AchievementDetails( string achievementName, string achievementIconName, 			// Copies all properties
	                          double valueNeededForAchievement, 
	                          AchievementRewardedByType achievementRewardedByType, 
	                          AchievementRewardType achievementRewardType, 
	                          double achievementRewardValue)
	{
		this.AchievementName = achievementName;
		this.AchievementIconName = achievementIconName;
		this.ValueNeededForAchievement = valueNeededForAchievement;
		this.AchievementRewardedByType = achievementRewardedByType;
		this.AchievementRewardType = achievementRewardType;
		this.AchievementRewardValue = achievementRewardValue;
		// These two calls must stay after the assignments above, because both switch on and format
		// the fields just set. Moved earlier, they would read the default enum values and zeros.
		this.AchievementDescription = MakeDescription();
		this.AchievementBenefitDescription = MakeBenefitDescription();
		this.Unlocked = false;			// All achievements start as locked
	}

	// Makes a string listing achievement description from variables we already have
	private string MakeDescription ()
	{
		// The string stays empty when no case matches, so an unhandled type yields an empty
		// description plus a logged warning.
		string description = string.Empty;

		switch ( AchievementRewardedByType )
		{
		case AchievementRewardedByType.BOSSES_KILLED:
			description = "CLEAR " + ValueNeededForAchievement.MegaFormat() + " BOSS MONSTERS";
			break;
			
		case AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND:
			// The per-second targets and GONE_INFINITE concatenate the raw double instead of
			// calling MegaFormat, so a target of 20 prints as "20".
			description = "TAP " + ValueNeededForAchievement + " CRITICAL TAPS IN 1 SECOND";
			break;
			
		case AchievementRewardedByType.DPS:
			description = "POWER UP TO " + ValueNeededForAchievement.MegaFormat() + " DPS";
			break;
			
		case AchievementRewardedByType.GOLD_COLLECTED:
			description = "COLLECT " + ValueNeededForAchievement.MegaFormat() + " GOLD";
			break;
			
		case AchievementRewardedByType.HEROES_LEVELLED:
			description = "LEVEL HEROES " + ValueNeededForAchievement.MegaFormat() + " TIMES";
			break;
			
		case AchievementRewardedByType.LEVEL_CLEARED:
			description = "CLEAR LEVEL " + ValueNeededForAchievement.MegaFormat();
			break;
			
		case AchievementRewardedByType.MONSTERS_KILLED:
			description = "VANQUISH " + ValueNeededForAchievement.MegaFormat() + " MONSTERS";
			break;
			
		case AchievementRewardedByType.SKILLS_TRAINED:
			description = "TRAIN " + ValueNeededForAchievement.MegaFormat() + " HERO SKILLS";
			break;
			
		case AchievementRewardedByType.TAPS_PER_SECOND:
			description = "TAP " + ValueNeededForAchievement + " TIMES IN 1 SECOND";
			break;
			
		case AchievementRewardedByType.TAPS_TAPPED:
			description = "TAP " + ValueNeededForAchievement.MegaFormat() + " TIMES";
			break;
			
		case AchievementRewardedByType.GONE_INFINITE:
			// The singular is chosen for any value not above 1, so 1 gives "GO INFINITE 1 TIME"
			// and 3 gives "GO INFINITE 3 TIMES".
			description = "GO INFINITE " + ValueNeededForAchievement + ( ( ValueNeededForAchievement > 1 ) ? " TIMES" : " TIME" );
			break;

		case AchievementRewardedByType.HERO_LEVELLED:
			description = "LEVEL UP A HERO TO " + ValueNeededForAchievement.MegaFormat();
			break;

		default:
			Debug.LogWarning( "Achievement Type not implemented: " + AchievementRewardedByType );
			break;
		}
		return description;
	}

	// Makes a string describing the next benefit/reward from this achievment, using other variables
	private string MakeBenefitDescription ()
	{
		string benefit = string.Empty;

		switch ( AchievementRewardType )
		{
		case AchievementRewardType.DPS_PERCENT:
			// The reward value is a fraction scaled to a percentage. G15 trims floating-point
			// noise, so 0.07 * 100, which is 7.000000000000001 as a double, prints as "+7% DPS".
			benefit = Constants.GREEN_TEXT + "+" + ( AchievementRewardValue * 100 ).ToString( "G15" ) + "% DPS[-]";
			break;

		case AchievementRewardType.TAP_DAMAGE:
			// The value is printed unscaled, so 2 gives "+2 TAP DAMAGE" between the same prefix
			// and the "[-]" suffix.
			benefit = Constants.GREEN_TEXT + "+" + AchievementRewardValue + " TAP DAMAGE[-]";
			break;

		default:
			// As with descriptions, an unhandled reward type leaves the benefit text empty and
			// only logs a warning.
			Debug.LogWarning( "Achievement Reward Type not implemented: " + AchievementRewardType );
			break;
		}
		return benefit;
	}
}
