/*
 * Game-balance formulas and small helpers, shared as static methods: monster HP and gold by level,
 * hero level costs and DPS, guardian power benefits and token costs, and gem and token drops. Most
 * read live state through DataController.Instance.CurrentGameState and the HeroController,
 * GameController and AchievementsController singletons, so those must be set up first. Power
 * bonuses all come through CurrentPowerBenefitForPowerType, which turns a guardian power's level
 * into a bonus via BenefitForGuardianPower. Large powers use MyPow, an integer-exponent power that
 * gives 1 for exponents of zero or below. Some calls change state: InfinityTokensForLevel updates
 * a drop counter, NumberOfLevelsToBuy briefly raises a hero's level, and SeenDialogForLevel writes
 * PlayerPrefs.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;

public enum AchievementRewardType
{
    DPS_PERCENT,
    TAP_DAMAGE,
}
public enum AchievementRewardedByType
{
    GOLD_COLLECTED,
    LEVEL_CLEARED,
    DPS,
    TAPS_PER_SECOND,
    CRITICAL_TAPS_PER_SECOND,
    BOSSES_KILLED,
    TAPS_TAPPED,
    HEROES_LEVELLED,
    MONSTERS_KILLED,
    SKILLS_TRAINED,
    GONE_INFINITE,
    HERO_LEVELLED
}
public enum ButtonState
{
    NONE,
    LOCKED,
    LOCKED_SELECTED,
    AVAILABLE_FOR_PURCHASE,
    SELECTED_FOR_PURCHASE,
    PURCHASED,
    PURCHASED_AND_SELECTED
}
public enum CloudState
{
    DEFAULT,
    REGISTERING,
    LOGGING_IN,
    LOGGED_IN,
    LOADING_CLOUD_SAVE
}
public enum CoinType
{
    GOLD_COIN,
    PLATINUM_COIN,
    INFINITY_TOKEN,
    INFINITY_GEM
}
public enum MonsterState
{
    NONE,
    READYTOSPAWN,
    LOADING,
    ALIVE,
    DEAD
}
/// <summary>
/// PowerType is one of the types the save binder accepts, and each of its values has a case in
/// BenefitForGuardianPower.
/// </summary>
public enum PowerType
{
    INCREASE_TREASURE_CHESTS,
    INCREASE_GOLD_DROP_FROM_CHESTS,
    INCREASE_INFINITY_TOKEN_CHANCE,
    INCREASE_INFINITY_TOKENS_DROPPED,
    INCREASE_INFINITY_GEM_CHANCE,
    INCREASE_GOLD_DROPPED,
    INCREASE_TAP_DAMAGE,
    TRADE_TOKENS_FOR_DPS,
    DECREASE_BOSS_HEALTH,
    DECREASE_MONSTERS_PER_LEVEL,
    TEN_X_GOLD_CHANCE,
    IDLE_DPS,
    IDLE_GOLD
}
/// <summary>
/// SkillType is also on the save binder's list of accepted types.
/// </summary>
public enum SkillType
{
    INCREASE_TAP_DAMAGE_BY_PERCENT,
    INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
    INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
    INCREASE_CRITICAL_TAP_CHANCE,
    INCREASE_HERO_PERCENT_DPS,
    INCREASE_ALL_HERO_PERCENT_DPS,
    INCREASE_PERCENT_GOLD_DROPPED
}
public enum UniRateMarketType
{
    GooglePlay,
    AmazonAppstore
}

public class Util : MonoBehaviour
{
    /// <summary>
    /// True for level 1 and for every multiple of 5, including 0.
    /// </summary>
    public static bool LevelIsABossLevel(int level)
    {
        if (level == 1 || (level % 5) == 0)
        {
            return true;
        }
        return false;
    }
    public static int HeroNumberForLevel(int level)
    {
        // Integer math gives (level % TOTAL_UNIQUE_LEVELS) / 5, so remainders 0 to 4 give 0, which
        // is then replaced by the last hero's index.
        int heroNumber = level % Constants.TOTAL_UNIQUE_LEVELS / 5;
        if (heroNumber == 0)
        {
            heroNumber = DataController.Instance.CurrentGameState.Heroes.Count - 1;
        }
        return heroNumber;
    }

    /// <summary>
    /// Prices a purchase by raising the hero's level in place, then restores it before returning
    /// [levels, total gold, DPS at the new level]. An unhired hero first adds its hire cost and
    /// counts as the first level bought. Passing int.MaxValue means buy as many levels as current
    /// gold allows.
    /// </summary>
    public static double[] NumberOfLevelsToBuy(HeroDetails heroDetails, int numberOfLevelsToBuy)
    {
        int originalLevel = heroDetails.CurrentHeroLevel;
        double totalCost = 0;
        int levelToBeComputed = 0;
        int loopStart = 0;
        double roundingRemainingGold = DataController.Instance.CurrentGameState.CurrentGold;

        if (!heroDetails.Hired)
        {
            loopStart = 1;
            totalCost += heroDetails.HeroCost;
            roundingRemainingGold -= heroDetails.HeroCost;
            heroDetails.CurrentHeroLevel = 1;
            levelToBeComputed++;
        }

        // For a fixed count, the hire (if any) is one of the requested levels, so loopStart skips
        // one level's cost.
        if (numberOfLevelsToBuy != int.MaxValue)
        {
            levelToBeComputed = numberOfLevelsToBuy;
            for (int i = loopStart; i < numberOfLevelsToBuy; i++)
            {
                totalCost += CostForHeroToLevel(heroDetails);
                heroDetails.CurrentHeroLevel++;
            }
        }
        else
        {
            // Each pass subtracts the next cost and keeps the level only if gold stays
            // non-negative, or if nothing is priced yet so that one level always shows. Gold 100
            // with costs 30, 40 and 50 buys 2 levels for 70 and stops at -20.
            while (roundingRemainingGold >= 0)
            {
                double costForNextLevel = CostForHeroToLevel(heroDetails);
                roundingRemainingGold -= costForNextLevel;

                //buy only if we have enough dough
                if (roundingRemainingGold >= 0 || totalCost == 0)
                {
                    //can buy
                    heroDetails.CurrentHeroLevel++;
                    totalCost += costForNextLevel;
                    levelToBeComputed++;
                }
            }
        }

        double computedDPS = DPSForHero(heroDetails);

        //set back
        heroDetails.CurrentHeroLevel = originalLevel;

        // The level count is at least 1, so a purchase that fits nothing still shows one level.
        return new double[] { Mathf.Max(1, levelToBeComputed), totalCost, computedDPS };
    }
    /// <summary>
    /// Compares total infinity tokens first and uses monsters killed only to break a tie. Being
    /// equal on both gives false.
    /// </summary>
    public static bool GameStateHasMoreProgressThanCurrent(GameState state)
    {
        GameState currentState = DataController.Instance.CurrentGameState;
        Debug.Log("state tokens: " + state.TotalInfinityTokensEarned + " monsters:" + state.MonstersKilled + " current tokens: " + currentState.TotalInfinityTokensEarned + " monsters:" + currentState.MonstersKilled);

        if (state.TotalInfinityTokensEarned > currentState.TotalInfinityTokensEarned)
        {
            return true;
        }
        else if (state.TotalInfinityTokensEarned == currentState.TotalInfinityTokensEarned &&
                state.MonstersKilled > currentState.MonstersKilled)
        {
            return true;
        }

        return false;
    }

    public static bool OfflineAutoAdvanceEnabled()
    {
        // Needs a recorded save time, the power pack and the auto-advance pref, which counts as on
        // when it has never been set.
        if (DataController.Instance.CurrentGameState.SaveTime != DateTime.MinValue &&
            DataController.Instance.CurrentGameState.PowerPackPurchased &&
            PlayerPrefs.GetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1) == 1)
        {
            return true;
        }
        return false;
    }

    public static int InfinityGemsForLevel(int level)
    {
        GameState _gameState = DataController.Instance.CurrentGameState;

        // The first gem is certain at LEVEL_TO_GRANT_GEMS_AT while that level is uncleared and no
        // gem has been found yet.
        if (level == Constants.LEVEL_TO_GRANT_GEMS_AT
            && _gameState.HighestClearedLevel < level
            && _gameState.TotalGemsFound == 0)
        {
            return 1;
        }

        // Later gems need a boss CurrentLevel at or past the grant level, an uncleared argument
        // level, and a roll under the base chance plus the gem-chance power. The boss test and the
        // gem count read CurrentLevel, not the argument.
        if (LevelIsABossLevel(_gameState.CurrentLevel)
            && _gameState.CurrentLevel >= Constants.LEVEL_TO_GRANT_GEMS_AT
            && _gameState.HighestClearedLevel < level
        && UnityEngine.Random.value <= Constants.BASE_GEM_DROP_CHANCE + CurrentPowerBenefitForPowerType(PowerType.INCREASE_INFINITY_GEM_CHANCE))
        {
            // Gems are floor(stage^1.5): stage 2 gives 2.83, so 2 gems, stage 4 gives 8, and stage
            // 0 gives 0 even when the roll succeeds.
            int stageNumber = (int)Mathf.Floor((float)_gameState.CurrentLevel / Constants.TOTAL_UNIQUE_LEVELS);
            float tier = 1.5f;
            int gemsToDrop = (int)Mathf.Pow(stageNumber, tier);
            return gemsToDrop;
        }
        return 0;
    }

    /// <summary>
    /// Chance powers cost floor((1 + level)^1.5), which is 8 at level 3. Trading tokens for DPS
    /// always costs 1. Fewer monsters per level costs 10 per step, so 30 at level 2. All other
    /// powers cost 1 + level.
    /// </summary>
    public static int TokenCostForPower(PowerDetails powerDetails)
    {
        int cost = 0;
        switch (powerDetails.PowerType)
        {
            case PowerType.INCREASE_INFINITY_GEM_CHANCE:
            case PowerType.INCREASE_INFINITY_TOKENS_DROPPED:
            case PowerType.INCREASE_INFINITY_TOKEN_CHANCE:
                cost = Mathf.FloorToInt(Mathf.Pow(1 + powerDetails.PowerLevel, 1.5f));
                break;
            case PowerType.TRADE_TOKENS_FOR_DPS:
                cost = 1;
                break;
            case PowerType.DECREASE_MONSTERS_PER_LEVEL:
                cost = (1 + powerDetails.PowerLevel) * 10;
                break;
            default:
                cost = (1 + powerDetails.PowerLevel);
                break;
        }
        return cost;
    }
    /// <summary>
    /// Adds benefitPerLevel once per power level, lowering it by benefitStep after every
    /// stepAtLevels levels but never below benefitMinimum. With 0.25, 0.01, 0.15 and 10, levels 1
    /// to 10 add 0.25 each and levels 11 to 20 add 0.24, so level 12 gives 2.98; from level 101 on,
    /// each level adds 0.15. A level of 0 or below gives 0.
    /// </summary>
    static float StepBenefit(float benefitPerLevel, float benefitStep, float benefitMinimum, int stepAtLevels, PowerDetails powerDetails)
    {
        float benefit = 0;
        int loop = powerDetails.PowerLevel;
        int counter = 0;
        while (loop > 0)
        {
            benefit += benefitPerLevel;
            counter++;
            if (counter == stepAtLevels)
            {
                benefitPerLevel -= benefitStep;
                benefitPerLevel = Mathf.Max(benefitMinimum, benefitPerLevel);
                counter = 0;
            }
            loop--;
        }
        return benefit;
    }
    /// <summary>
    /// Maps a power's level to its bonus, mostly a linear fraction such as 0.05 per level, which is
    /// 25% at level 5. DECREASE_MONSTERS_PER_LEVEL gives a whole count instead. Every declared
    /// PowerType has a case, so the warning fires only for an undeclared value and leaves the bonus
    /// at 0.
    /// </summary>
    public static float BenefitForGuardianPower(PowerDetails powerDetails)
    {
        float heroBenefit = 0;
        switch (powerDetails.PowerType)
        {
            case PowerType.INCREASE_INFINITY_TOKENS_DROPPED:
                heroBenefit = StepBenefit(0.05f, 0.01f, 0.01f, 10, powerDetails);
                break;
            case PowerType.INCREASE_INFINITY_TOKEN_CHANCE:
                heroBenefit = 0.01f * powerDetails.PowerLevel;
                break;
            case PowerType.INCREASE_INFINITY_GEM_CHANCE:
                heroBenefit = 0.01f * powerDetails.PowerLevel;
                break;
            case PowerType.INCREASE_GOLD_DROPPED:
                heroBenefit = 0.05f * powerDetails.PowerLevel;
                break;
            case PowerType.INCREASE_GOLD_DROP_FROM_CHESTS:
                heroBenefit = 0.25f * powerDetails.PowerLevel;
                break;
            case PowerType.INCREASE_TAP_DAMAGE:
                heroBenefit = 0.1f * powerDetails.PowerLevel;
                break;
            case PowerType.INCREASE_TREASURE_CHESTS:
                heroBenefit = 0.2f * powerDetails.PowerLevel;
                break;
            case PowerType.TRADE_TOKENS_FOR_DPS:
                heroBenefit = 0.11f * powerDetails.PowerLevel;
                break;
            // Boss HP is multiplied by 1 minus this value, so level 25 halves it.
            case PowerType.DECREASE_BOSS_HEALTH:
                heroBenefit = 0.02f * powerDetails.PowerLevel;
                break;
            case PowerType.DECREASE_MONSTERS_PER_LEVEL:
                heroBenefit = 1 * powerDetails.PowerLevel;
                break;
            case PowerType.TEN_X_GOLD_CHANCE:
                heroBenefit = 0.0025f * powerDetails.PowerLevel;
                break;
            case PowerType.IDLE_DPS:
                heroBenefit = StepBenefit(0.25f, 0.01f, 0.15f, 10, powerDetails);
                break;
            case PowerType.IDLE_GOLD:
                heroBenefit = StepBenefit(0.25f, 0.01f, 0.15f, 10, powerDetails);
                break;
            default:
                Debug.LogWarning("POWER BENEFIT NOT IMPLEMENTED " + powerDetails.PowerType);
                break;
        }
        return heroBenefit;
    }

    /// <summary>
    /// Level 1 is fixed at 100 and skips the boss factor. Otherwise BASE_MONSTER_HP grows by
    /// MONSTER_HP_LEVEL_MULTIPLIER per level up to MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT, and
    /// past that point each level also multiplies by HIGH_LEVEL_MONSTER_HP_MULTIPLIER. Levels below
    /// 1 get an exponent of zero or below, so their growth factor is 1.
    /// </summary>
    public static double HPForMonsterAtLevel(int level, bool allowMultipliers)
    {
        if (level == 1)
        {
            return 100;
        }

        double computedHP = Constants.BASE_MONSTER_HP * MyPow(Constants.MONSTER_HP_LEVEL_MULTIPLIER, Mathf.Min(level, Constants.MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT) - 1);
        if (level >= Constants.MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT)
        {
            computedHP *= MyPow(Constants.HIGH_LEVEL_MONSTER_HP_MULTIPLIER, (level - Constants.MONSTER_HP_GROWTH_HIGH_LEVEL_START_POINT));
        }

        // Bosses have ten times the HP. The boss-health power reduces that only when
        // allowMultipliers is set, and gold pricing leaves it off.
        if (LevelIsABossLevel(level))
        {
            computedHP *= 10;
            if (allowMultipliers)
            {
                float additionalHPMultiplier = CurrentPowerBenefitForPowerType(PowerType.DECREASE_BOSS_HEALTH);
                computedHP *= 1 - additionalHPMultiplier;
            }
        }
        // Rounded up so HP is always a whole number.
        return Math.Ceiling(computedHP);
    }

    /// <summary>
    /// Returns [gold, CoinType as a number], and level 1 always gives 10 gold coins. Base gold is
    /// the level's HP without the boss-health power, divided by GOLD_HP_DIVISOR, so boss levels
    /// carry their tenfold HP into gold.
    /// </summary>
    public static double[] GoldForMonsterAtLevel(int level, bool isTreasureChest, bool applyMultipliers)
    {
        if (level == 1)
        {
            return new double[] { 10, 0 };
        }

        double computedGold = HPForMonsterAtLevel(level, false) / Constants.GOLD_HP_DIVISOR;
        CoinType type = CoinType.GOLD_COIN;
        // A chest gives ten times that, raised again by the chest power even when applyMultipliers
        // is off. Chest power level 4 adds 100%, for twenty times in all.
        if (isTreasureChest)
        {
            computedGold *= 10;
            float goldFromChestIncrease = CurrentPowerBenefitForPowerType(PowerType.INCREASE_GOLD_DROP_FROM_CHESTS);
            computedGold *= 1 + goldFromChestIncrease;
        }
        if (applyMultipliers)
        {
            computedGold *= HeroController.Instance.GoldDroppedMultiplier;
            float percentGoldIncrease = CurrentPowerBenefitForPowerType(PowerType.INCREASE_GOLD_DROPPED);
            computedGold *= 1 + percentGoldIncrease;
            // The roll happens only with multipliers on. On success the coin becomes platinum and
            // the gold is multiplied by 10 again.
            if (UnityEngine.Random.value < CurrentPowerBenefitForPowerType(PowerType.TEN_X_GOLD_CHANCE))
            {
                type = CoinType.PLATINUM_COIN;
                computedGold *= 10;
            }

            if (GameController.Instance.Idle)
            {
                float idlePercentGoldIncrease = CurrentPowerBenefitForPowerType(PowerType.IDLE_GOLD);
                computedGold *= 1 + idlePercentGoldIncrease;
            }
        }
        return new double[] { Math.Ceiling(computedGold), (int)type };
    }

    /// <summary>
    /// Prices a skill as twice the next-level cost of a throwaway hero unlocked at
    /// heroUnlockedLevel, whose hero level is set to the skill level.
    /// </summary>
    public static double SkillCostForHeroLevelAndSkillLevel(int heroUnlockedLevel, int skillLevel)
    {

        HeroDetails hero = new HeroDetails();
        hero.HeroUnlockedLevel = heroUnlockedLevel;
        hero.CurrentHeroLevel = skillLevel;
        hero.HeroCost = Util.BaseCostForHero(heroUnlockedLevel);

        double cost = CostForHeroToLevel(hero) * 2;

        return Math.Ceiling(cost);
    }

    public static double BaseCostForHero(int heroUnlockedLevel)
    {
        // The tier is 1 + level / 5, so unlock level 12 is tier 3 and pays
        // HERO_TIER_COST_MULTIPLIER squared on top of that level's plain gold. Unlock level 1
        // costs 10.
        int tier = 1 + heroUnlockedLevel / 5;
        double computedCost = GoldForMonsterAtLevel(heroUnlockedLevel, false, false)[0];
        double extraMultiplier = MyPow(Constants.HERO_TIER_COST_MULTIPLIER, tier - 1);
        computedCost *= extraMultiplier;
        return computedCost;
    }

    /// <summary>
    /// Cost of the next level is HeroCost × multiplier^(CurrentHeroLevel + 1), floored. The current
    /// level chooses the low, high or super high multiplier, and that multiplier applies to the
    /// whole exponent, not just the levels inside its band.
    /// </summary>
    public static double CostForHeroToLevel(HeroDetails heroDetails)
    {
        double priceForHero = heroDetails.HeroCost;

        double costForLevelShift;

        if (heroDetails.CurrentHeroLevel < Constants.HIGH_LEVEL_HERO_COST_START)
        {
            costForLevelShift = priceForHero * MyPow(Constants.LOW_LEVEL_HERO_COST_MULTIPLIER, (heroDetails.CurrentHeroLevel + 1));
        }
        else if (heroDetails.CurrentHeroLevel < Constants.SUPER_HIGH_LEVEL_HERO_COST_START)
        {
            costForLevelShift = priceForHero * MyPow(Constants.HIGH_LEVEL_HERO_COST_MULTIPLIER, (heroDetails.CurrentHeroLevel + 1));
        }
        else
        {
            costForLevelShift = priceForHero * MyPow(Constants.SUPER_HIGH_LEVEL_HERO_COST_MULTIPLIER, (heroDetails.CurrentHeroLevel + 1));
        }

        return Math.Floor(costForLevelShift);
    }

    public static double DPSForHero(HeroDetails hero)
    {
        // The first hero in the game state's list always returns 0.
        if (hero == DataController.Instance.CurrentGameState.Heroes[0])
        {
            return 0;
        }

        int tier = 1 + hero.HeroUnlockedLevel / 5;
        // Base DPS comes from HeroCost, reduced by a factor of (1 - DPS_LEVEL_MULTIPLIER) for each
        // tier above 2. Tiers 1 and 2 both use a factor of 1, since MyPow gives 1 for exponents -1
        // and 0.
        double computedDPS = Math.Ceiling(hero.HeroCost / Constants.DPS_COST_DIVISOR * MyPow(1 - Constants.DPS_LEVEL_MULTIPLIER, tier - 2));
        computedDPS *= hero.CurrentHeroLevel;

        computedDPS *= hero.DamageMultiplier;
        computedDPS *= DPSMultiplierForHeroLevel(hero.CurrentHeroLevel);
        computedDPS *= AchievementsController.Instance.AchievementsDPSMultiplier;
        // Each active infinity token adds 10% and the trade power adds its bonus: 5 tokens with
        // trade at level 2 give 1 + 0.5 + 0.22 = 1.72.
        computedDPS *= 1 + (DataController.Instance.CurrentGameState.ActiveInfinityTokens / 10d) + CurrentPowerBenefitForPowerType(PowerType.TRADE_TOKENS_FOR_DPS);
        // Each infinity gem on this hero adds 1%.
        computedDPS *= 1 + (hero.InfinityGems * .01f);

        if (GameController.Instance.Idle)
        {
            float idlePercentDPSIncrease = CurrentPowerBenefitForPowerType(PowerType.IDLE_DPS);
            computedDPS *= 1 + idlePercentDPSIncrease;
        }
        return computedDPS;
    }

    /// <summary>
    /// The first step multiplier applies at DPS_MULTIPLIER_STARTS_AT_LEVEL and another every
    /// HERO_LEVELS_PER_DPS_MULTIPLIER levels, with no level above 4100 counted. The major
    /// multiplier applies once per HERO_LEVELS_PER_MAJOR_DPS_MULTIPLIER levels, up to level 3000.
    /// Earlier levels get a negative exponent, which MyPow treats as 1.
    /// </summary>
    static private double DPSMultiplierForHeroLevel(double level)
    {
        double dpsPower = MyPow(Constants.DPS_STEP_LEVEL_MULTIPLIER, (int)Math.Floor((Math.Min(level, 4100d) - Constants.DPS_MULTIPLIER_STARTS_AT_LEVEL + Constants.HERO_LEVELS_PER_DPS_MULTIPLIER) / Constants.HERO_LEVELS_PER_DPS_MULTIPLIER));
        dpsPower *= MyPow(Constants.MAJOR_DPS_MULTIPLIER, (int)Math.Floor(Math.Min(3000d, level) / Constants.HERO_LEVELS_PER_MAJOR_DPS_MULTIPLIER));
        return dpsPower;
    }

    public static int InfinityTokensForLevel(int level)
    {
        // Only boss levels drop tokens.
        if (!LevelIsABossLevel(level))
        {
            return 0;
        }

        int firstTokenLevel = 30;
        // The first token is certain at level 30 for a player who has never gone infinite and has
        // cleared exactly level 29.
        if (level == firstTokenLevel
            && DataController.Instance.CurrentGameState.TimesGoneInfinite == 0
            && DataController.Instance.CurrentGameState.HighestClearedLevel == firstTokenLevel - 1)
        {
            return 1;
        }

        float curve = 1.1f;
        float levelsPerAdditionalToken = 25f;
        // Each boss cleared without a drop raises the chance by
        // TOKEN_DROP_CHANCE_INCREASE_PER_NON_DROP, and the token-chance power adds on top.
        float dropChance = Constants.BASE_TOKEN_DROP_CHANCE + DataController.Instance.CurrentGameState.BossesClearedWithoutInfinityTokenDrop * Constants.TOKEN_DROP_CHANCE_INCREASE_PER_NON_DROP;
        float additionalDropChance = CurrentPowerBenefitForPowerType(PowerType.INCREASE_INFINITY_TOKEN_CHANCE);
        dropChance += additionalDropChance;
        // Only bosses past the first token level roll: below it the curve has no value, and at it
        // the curve gives no token.
        if (DataController.Instance.CurrentGameState.HighestClearedLevel < level && level > firstTokenLevel)
        {
            if (UnityEngine.Random.value < dropChance)
            {
                DataController.Instance.CurrentGameState.BossesClearedWithoutInfinityTokenDrop = 0;
                // Tokens are ((level - 30) / 25)^1.1, raised by the tokens-dropped power and
                // rounded up. Level 80 gives 2^1.1 ≈ 2.14, so 3 tokens; level 35 gives about 0.17,
                // so 1 token.
                float tokens = Mathf.Pow((level - firstTokenLevel) / levelsPerAdditionalToken, curve);
                float tokensDroppedIncrease = CurrentPowerBenefitForPowerType(PowerType.INCREASE_INFINITY_TOKENS_DROPPED);
                tokens *= 1 + tokensDroppedIncrease;
                return (int)Math.Ceiling(tokens);
            }
            // A miss on a new boss level counts toward a better chance next time, and a drop
            // resets the counter.
            DataController.Instance.CurrentGameState.BossesClearedWithoutInfinityTokenDrop++;
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Scans guardians and their powers in order and returns the bonus of the first power of this
    /// type with a level above 0, ignoring any later ones. With no such power it returns 0.
    /// </summary>
    static public float CurrentPowerBenefitForPowerType(PowerType powerType)
    {
        for (int i = 0; i < DataController.Instance.CurrentGameState.Guardians.Count; i++)
        {
            GuardianDetails guardianDetails = DataController.Instance.CurrentGameState.Guardians[i];
            for (int j = 0; j < guardianDetails.Powers.Count; j++)
            {
                PowerDetails power = guardianDetails.Powers[j];
                if (power.PowerType == powerType && power.PowerLevel > 0)
                {
                    return Util.BenefitForGuardianPower(power);
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// Estimates the seconds needed to kill at the given level, from current DPS plus, if
    /// requested, tapping at 10 taps a second.
    /// </summary>
    public static double TimeToKillMonsterAtLevel(int level, bool includeTapDamage)
    {
        //we need to init those damage numbers
        HeroController.Instance.InitDamageNumbers();

        double dps = HeroController.Instance.CurrentDPS;
        if (includeTapDamage)
        {
            double tapDPS = 0;
            double tapsPerSecond = 10;//max possible, no reason to not tap continuously really.
            double standardTapDamage = HeroController.Instance.CurrentTapDamage;
            // Expected damage per tap mixes normal and critical hits by the crit chance. A tap of
            // 100 with chance 0.1 and multiplier 5 gives 90 + 50 = 140, so 1400 per second.
            double nonCritTapDamage = standardTapDamage * (1 - HeroController.Instance.CriticalTapChance);
            double critTapDamage = standardTapDamage * (HeroController.Instance.CriticalTapChance) * HeroController.Instance.CriticalTapDamageMultipler;

            tapDPS = (nonCritTapDamage + critTapDamage) * tapsPerSecond;

            dps += tapDPS;
        }

        // Uses boss HP after the boss-health power. With no damage at all the result is
        // Double.MaxValue.
        double hp = HPForMonsterAtLevel(level, true);
        double timeToKill;
        if (dps > 0)
        {
            timeToKill = hp / dps;
        }
        else
        {
            timeToKill = Double.MaxValue;
        }

        return timeToKill;
    }

    /// <summary>
    /// Exponentiation by squaring: exponent 5 (binary 101) multiplies in num and num^4. An exponent
    /// of 0 or below returns 1.
    /// </summary>
    static double MyPow(double num, int exp)
    {
        double result = 1.0;
        while (exp > 0)
        {
            if (exp % 2 == 1)
            {
                result *= num;
            }
            exp >>= 1;
            num *= num;
        }
        return result;
    }

    public static string PathFromFileName(string filename)
    {
        return System.IO.Path.Combine(
            UnityEngine.Application.persistentDataPath, filename
        );
    }

    /// <summary>
    /// A coroutine, so it does nothing unless run with StartCoroutine. After delay seconds it
    /// destroys the object at once with DestroyImmediate.
    /// </summary>
    public static IEnumerator DestroyDelayed(float delay, GameObject gameObject)
    {
        yield return new WaitForSeconds(delay);
        DestroyImmediate(gameObject);
    }
    /// <summary>
    /// On its first call for a level it marks that level as seen and returns false; every later
    /// call returns true. Each level uses its own PlayerPrefs key.
    /// </summary>
    public static bool SeenDialogForLevel(int currentLevel)
    {
        string key = Constants.USER_PREF_EVENT_DIALOG_SEEN_FOR_LEVEL + currentLevel;
        if (PlayerPrefs.GetInt(key, 0) == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            return false;
        }
        return true;
    }
}
