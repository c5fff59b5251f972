using UnityEngine;

/// <summary>
/// Static fields, not const, so any code can change them at runtime. Nothing here is per-instance.
/// </summary>
public class Constants : MonoBehaviour {
	// Chance for a monster to be treasure chest
	public static float TREASURE_CHEST_CHANCE = 0.01f;
	
	// Chance for a critical hit by hero
	public static float BASE_CRIT_CHANCE = 0.05f;
	public static float BASE_CRIT_DAMAGE_MULTIPLIER = 2;
	
	// Base damage dealt by every tap
	public static float BASE_TAP_DAMAGE = 1;
	
	// These handle how power tokens drop
	public static float BASE_TOKEN_DROP_CHANCE = 0.25f;
	public static int LEVEL_TO_GRANT_GEMS_AT = 105;
	public static float BASE_GEM_DROP_CHANCE = 0.25f;
	public static float TOKEN_DROP_CHANCE_INCREASE_PER_NON_DROP = 0.2f;
	
	// Time allowed to kill boss
	public static float TIME_ALLOWED_TO_KILL_BOSS = 30.0f;
	
  // Delay the spawn new monster
  public static float DELAY_NEW_MONSTER_SPAWN = 0.5f;


  public static float AUTO_LEVEL_ADVANCE_PAUSE_TIME = 1.25f;
  public static double TIME_BEFORE_IDLE = 5;
	
  public static int ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL = 3;
  // Used to calculate the cost for the next hero by multiplying the cost of the last hero with this number
  public static double HERO_TIER_COST_MULTIPLIER = 1.3;

  // Other progressively more costl hero cost multipliers
  public static double LOW_LEVEL_HERO_COST_MULTIPLIER = 1.06f;
  public static double HIGH_LEVEL_HERO_COST_MULTIPLIER = 1.066f;
  public static double SUPER_HIGH_LEVEL_HERO_COST_MULTIPLIER = 1.070f;
  /// <summary>
  /// Starting levels must stay ascending: 200 below 1000.
  /// </summary>
  public static int HIGH_LEVEL_HERO_COST_START = 200;
  public static int SUPER_HIGH_LEVEL_HERO_COST_START = 1000;

  // Used to calculate DPS per level LevelMultiplier * (1 << (stepLevel/ LEVELS_PER_STEP)) * myLevel		
  public static float DPS_LEVEL_MULTIPLIER = 0.285f;

  // Used to calculate DPS per cost LevelMultiplier * (1 << (stepLevel/ LEVELS_PER_STEP)) * myLevel * COST_DIVISOR
  public static float DPS_COST_DIVISOR = 10.0f;

  // Used to calculate monster health per hero cost myBirthCost * GOLD_HP_DIVISOR * LevelHpMultiplier ^ level
  public static float GOLD_HP_DIVISOR = 15.0f;

  // Multiplier for monster health based on hero Level
  // Tend to only have to change LEVEL_HP_MULTIPLIER, other constants are used to tweak the way the multiplier adds up
  // Monster GOLD_HP_DIVISOR × (LEVEL_HP_MULTIPLIER ^ level) 
  // Monster GOLD_HP_DIVISOR × (LEVEL_HP_MULTIPLIER ^ level) + (level < LEVEL_HP_MULTIPLIER ? int((LEVEL_HP_MULTIPLIER ^ (level - 1)) × GOLD_HP_DIVISOR) : 0) × (level + 1 - MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT
  public static double BASE_MONSTER_HP = 10;
  public static float MONSTER_HP_LEVEL_MULTIPLIER = 1.70f;

  // Once a player reaches a certain amount of DPS (LevelsPerStepLevel) monster HP starts growing faster	(bonus HP scale grows with level)
  public static float HIGH_LEVEL_MONSTER_HP_MULTIPLIER = 1.15f;
	public static int MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT = 110;
  public static int DPS_MULTIPLIER_STARTS_AT_LEVEL = 200;

  // This is actually the main DPS multiplier separate from just levels DPS * DPS_STEP_LEVEL_MULTIPLIER ^ stepLevel
  // My code can do a shifting representation of this but this is more readable I think
  public static int DPS_STEP_LEVEL_MULTIPLIER = 4;

  // Heros level for a given cost tier
  public static int HERO_LEVELS_PER_DPS_MULTIPLIER = 25;

  // Heros level for a given cost tier
  public static int HERO_LEVELS_PER_MAJOR_DPS_MULTIPLIER = 1000;
  public static double MAJOR_DPS_MULTIPLIER = 2.5;

	/// <summary>
	/// Skill unlock levels in ascending order.
	/// </summary>
	public static int firstSkillLevel = 10;
	public static int secondSkillLevel = 25;
	public static int thirdSkillLevel = 50;
	public static int fourthSkillLevel = 75;
	public static int fifthSkillLevel = 100;
	public static int sixthSkillLevel = 150;
	
	// Magic number for infinite level
	public static int INFINITY_LEVEL = -1;
	
	/**
   * How many monsters or bosses we need to kill to get to the next level
   * For the first ~25 levels 10 is the sweet spot.
   **/
	public static int MONSTERS_PER_LEVEL = 10;
	
	//Total monsters to die before reaching infinity
	public static int TOTAL_UNIQUE_LEVELS = 100;

	// Player prefs and save game filenames
	// Ad preference
	public static string USER_PREF_ADS_REMOVED = "USER_PREF_ADS_REMOVED";
	
	// Graphics quality level saved
	public static string USER_PREF_GRAPHICS_QUALITY_LEVEL = "USER_PREF_GRAPHICS_QUALITY_LEVEL";
	/// <summary>
	/// The default of 4 is above ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL (3).
	/// </summary>
	public static int DEFAULT_QUALITY_LEVEL = 4;
	
	// Audio
	public static string USER_PREF_MUSIC_VOLUME = "USER_PREF_MUSIC_VOLUME";
	public static string USER_PREF_SFX_VOLUME = "USER_PREF_SFX_VOLUME";
	
	// Savegames
	public static string SAVE_GAME_FILENAME = "savegame.taptap";
	public static string SAVE_GAME_BACKUP_FILENAME = "savegame-backup.taptap";
	
	// Cloud savegames
	public static string CLOUD_SAVE_GAME_FILENAME = "savegame-cloud.taptap";
	public static string PARSE_SAVE_GAME_PROPERTY_NAME = "saveGame";
	
	// Current tip index (to know which tip to display at startup)
	public static string USER_PREF_CURRENT_TIP_INDEX = "USER_PREF_CURRENT_TIP_INDEX";
	
	public static string USER_PREF_AUTO_ADVANCE_MODE_ON = "USER_PREF_AUTO_ADVANCE_MODE_ON";
	
	public static string USER_PREF_LAST_APP_RELEASE_NOTES_VERSION_SEEN = "USER_PREF_LAST_APP_RELEASE_NOTES_VERSION_SEEN";
	
	// VFX
	public static string USER_PREF_CAMERA_SHAKES = "USER_PREF_CAMERA_SHAKES";
	public static string USER_PREF_COIN_LABELS = "USER_PREF_COIN_LABELS";
	
	// Events
	public static string USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON = "USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON";
	public static string USER_PREF_EVENT_TAPITY_GONE_INFINITE_DIALOG = "USER_PREF_EVENT_TAPITY_GONE_INFINITE_DIALOG";
	public static string USER_PREF_EVENT_LOST_TO_CHOMPY= "USER_PREF_EVENT_LOST_TO_CHOMPY";
	public static string USER_PREF_EVENT_LOST_TO_TAPITY= "USER_PREF_EVENT_LOST_TO_TAPITY";
	public static string USER_PREF_EVENT_LOST_TO_A_BOSS= "USER_PREF_EVENT_LOST_TO_A_BOSS";
	public static string USER_PREF_EVENT_DIALOG_SEEN_FOR_LEVEL = "USER_PREF_EVENT_DIALOG_SEEN_FOR_LEVEL";
	
	// Screenfading
	public static float SCREEN_FADE_IN_TIME = 0.25f;
	/// <summary>
	/// Copied once when the type initialises; later changes to SCREEN_FADE_IN_TIME are not
	/// followed.
	/// </summary>
	public static float SCREEN_FADE_OUT_TIME = SCREEN_FADE_IN_TIME;
	
	// Side grid
	public static float SIDE_GRID_POWER_CELL_SIZE = 208;
	public static float SIDE_GRID_HERO_CELL_SIZE = 224;
	
	// Text color util
	public static string RED_TEXT = "[EE0000]";
	/// <summary>
	/// NGUI colour tags for labels.
	/// </summary>
	public static string GREEN_TEXT = "[22EE22]";
	public static string GOLD_TEXT = "[FFDD22]";
	public static string PURPLE_TEXT = "[6600FF]";
	
	public static Color GREEN_TINT = new Color(0.3f, 1f, 0f);
	
	// In app Purchase IDs
	public static string IAP_10_TOKENS = "com.norlafen.taptapinfinity.10infinitytokens";
	public static string IAP_50_TOKENS = "com.norlafen.taptapinfinity.50infinitytokens";
	public static string IAP_150_TOKENS = "com.norlafen.taptapinfinity.150infinitytokens";
	public static string IAP_500_TOKENS = "com.norlafen.taptapinfinity.500infinitytokens";
	public static string IAP_POWER_PACK = "com.norlafen.taptapinfinity.powerpack";
	public static string IAP_5_PERCENT_TOKENS = "com.norlafen.taptapinfinity.5percentmoretokens";
	public static string IAP_20_PERCENT_TOKENS = "com.norlafen.taptapinfinity.20percentmoretokens";
  public static string IAP_50_PERCENT_TOKENS = "com.norlafen.taptapinfinity.50percentmoretokens";
  public static string IAP_RESTORE_TRANSACTIONS = "com.norlafen.taptapinfinity.restoretransactions";
	
  public static string TEXT_DEAD = "DEAD!";
  public static string TEXT_OUT_OF_TIME = "OUT OF TIME!";
  public static string TEXT_GOLD = " GOLD";
  /// <summary>
  /// The newline splits the label over two lines.
  /// </summary>
  public static string TEXT_LEVEL_CLEARED = "LEVEL\nCLEARED!";

  /// <summary>
  /// IntroCamera uses this for both the path move and the rotation tween, so they end together.
  /// </summary>
  public static float INTRO_CAMERA_MOVE_TIME = 4; // In seconds
}
