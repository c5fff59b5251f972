// The rules jobs 7-12 rest on: number formatting, hero costs, DPS and levels to buy, guardian powers, achievements
// and the skill buttons' states.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the game's numeric rules mostly by calling Util directly: number formatting, hero cost
/// and DPS tiers, levels to buy, guardian power costs and benefits, achievement thresholds and the
/// skill button's states. At evaluates a rule for a hero at a chosen level by setting
/// CurrentHeroLevel for the call and restoring it afterwards, so several levels can be probed
/// without changing the hero. Facts that need the loaded State, singletons or UI first start the
/// game, and later steps in a fact build on the state that earlier steps changed.
/// </summary>
public class ProgressRuleTests : GameTest
{
	/// Equal within the rounding of the two ways the game and the test raise numbers to powers.
	static void Near(double expected, double actual)
	{
		// The tolerance is relative 1e-9 plus absolute 1e-6, e.g. expected 1e20 allows a
		// difference of 1e11, while expected 0 allows 1e-6.
		Assert.True(Math.Abs(expected - actual) <= Math.Abs(expected) * 1e-9 + 1e-6, "expected " + expected + ", got " + actual);
	}

	static double CostAt(HeroDetails hero, int level)
	{
		return At(hero, level, Util.CostForHeroToLevel);
	}

	static double DPSAt(HeroDetails hero, int level)
	{
		return At(hero, level, Util.DPSForHero);
	}

	static double At(HeroDetails hero, int level, Func<HeroDetails, double> rule)
	{
		int was = hero.CurrentHeroLevel;
		// The rules read the level from the hero, so it is set for the call and put back.
		hero.CurrentHeroLevel = level;
		double value = rule(hero);
		hero.CurrentHeroLevel = was;
		return value;
	}

	static PowerDetails Power(PowerType type, int level)
	{
		// A power that belongs to no guardian, so the checks with it never touch State.
		return new PowerDetails(type, "", "", "", level, int.MaxValue);
	}

	[Fact]
	public void MegaFormatGroupsSmallNumbersAndShortensLargeOnesWithSuffixesThenScientific()
	{
		Assert.Equal("0", 0d.MegaFormat());
		Assert.Equal("1,234", 1234d.MegaFormat());
		Assert.Equal("99,999", 99999d.MegaFormat());
		// Up to 99,999 numbers are grouped in full; from 100,000 they are shortened with suffixes.
		Assert.Equal("100K", 100000d.MegaFormat());
		// 12,345,678 / 1000 = 12,345.678, rounded and grouped to "12,346K".
		Assert.Equal("12,346K", 12345678d.MegaFormat());
		Assert.Equal("123M", 123456789d.MegaFormat());
		Assert.Equal("5,000B", 5e12.MegaFormat());
		// The longest suffix still holds 1e130 as "10,000**"; one power of ten more switches to
		// scientific form with two decimals.
		Assert.Equal("10,000**", 1e130.MegaFormat());
		Assert.Equal("1.00E+131", 1e131.MegaFormat());
		// The receiver is an int here, and an int receiver needs its own overload, which formats
		// the same way.
		Assert.Equal("1,500", 1500.MegaFormat());
	}

	[Fact]
	public void HeroCostsDPSAndLevelsToBuyFollowTheirTiers()
	{
		Start(0.1f);
		Assert.Equal(10, Util.BaseCostForHero(1));
		Assert.Equal(56 * 1.3, Util.BaseCostForHero(5), 9);
		// A skill's cost depends on the hero and the skill level: 36 for the first hero's level-10
		// skill and 276 for the level-5 hero's.
		Assert.Equal(36, Util.SkillCostForHeroLevelAndSkillLevel(1, 10));
		Assert.Equal(276, Util.SkillCostForHeroLevelAndSkillLevel(5, 10));

		// Each level costs more by 6% below level 200, 6.6% below 1000 and 7% from there.
		HeroDetails hero = new HeroDetails { HeroCost = 100 };
		// Level 1 costs floor(100 × 1.06²) = floor(112.36) = 112; level L uses the exponent L + 1.
		Assert.Equal(112, CostAt(hero, 1));
		Near(Math.Floor(100 * Math.Pow(1.06f, 200)), CostAt(hero, 199));
		// From level 200 the higher rate applies to the whole exponent, not only to the levels
		// above 200: floor(100 × 1.066²⁰¹).
		Near(Math.Floor(100 * Math.Pow(1.066f, 201)), CostAt(hero, 200));
		Near(Math.Floor(100 * Math.Pow(1.066f, 1000)), CostAt(hero, 999));
		Near(Math.Floor(100 * Math.Pow(1.07f, 1001)), CostAt(hero, 1000));

		// DPS: a tenth of the cost, less for later tiers, times the level; x4 every 25 levels from 200, x2.5 every
		// 1000 (capped at 4100 and 3000); the tapping hero has none.
		HeroDetails chompy = State.Heroes[1], toad = State.Heroes[2];
		// The first hero only taps, so it has no DPS at any level.
		Assert.Equal(0, DPSAt(State.Heroes[0], 50));
		Assert.Equal(8, DPSAt(chompy, 1));
		// Later heroes get a smaller share of a tenth of their cost, rounded up; the 0.285f
		// literal is a float, as in the rule.
		Assert.Equal(Math.Ceiling(toad.HeroCost / 10 * (1 - 0.285f)), DPSAt(toad, 1));
		Assert.Equal(8 * 199, DPSAt(chompy, 199));
		// Level 199 is plain 8 × 199; at 200 the first ×4 comes in, and at 225 the second gives
		// ×16.
		Assert.Equal(8 * 200 * 4, DPSAt(chompy, 200));
		Assert.Equal(8 * 225 * 16, DPSAt(chompy, 225));
		// From 200 to 1000 there are (1000 − 200) / 25 + 1 = 33 steps of ×4, and 1000 adds the
		// first ×2.5.
		Near(8 * 1000 * Math.Pow(4, 33) * 2.5, DPSAt(chompy, 1000));
		// Past the caps only the level factor grows, so DPS at 5000 and at 4100 differ by 5000 /
		// 4100.
		Near(5000 / 4100d, DPSAt(chompy, 5000) / DPSAt(chompy, 4100));
		State.ActiveInfinityTokens = 5;
		chompy.InfinityGems = 10;
		// 5 active tokens give ×1.5 and 10 gems give ×1.1: 8 × 1.5 × 1.1 = 13.2.
		Assert.Equal(8 * 1.5 * 1.1, DPSAt(chompy, 1), 5);
		State.ActiveInfinityTokens = 0;
		chompy.InfinityGems = 0;

		// Levels to buy: an unhired hero's first level is its hire; MAX buys what the gold covers, at least one.
		State.CurrentGold = 0;
		// The result is {levels, cost, DPS after}; with no gold, one level of an unhired hero is
		// its hire at HeroCost, reaching 8 DPS.
		Assert.Equal(new double[] { 1, chompy.HeroCost, 8 }, Util.NumberOfLevelsToBuy(chompy, 1));
		double ten = chompy.HeroCost;
		for (int level = 1; level < 10; level++) ten += CostAt(chompy, level);
		Assert.Equal(new double[] { 10, ten, 80 }, Util.NumberOfLevelsToBuy(chompy, 10));
		Assert.Equal(1, chompy.CurrentHeroLevel);
		Assert.False(chompy.Hired);
		State.CurrentGold = chompy.HeroCost + CostAt(chompy, 1);
		// MAX with gold for the hire plus level 1 buys 2 levels, spends all of it and reaches 16
		// DPS.
		Assert.Equal(new double[] { 2, State.CurrentGold, 16 }, Util.NumberOfLevelsToBuy(chompy, int.MaxValue));

		chompy.Hired = true;
		chompy.CurrentHeroLevel = 5;
		ten = 0;
		for (int level = 5; level < 15; level++) ten += CostAt(chompy, level);
		// A hired level-5 hero buying 10 pays levels 5 to 14 and reaches 8 × 15 = 120 DPS.
		Assert.Equal(new double[] { 10, ten, 120 }, Util.NumberOfLevelsToBuy(chompy, 10));
		Assert.Equal(5, chompy.CurrentHeroLevel);
		chompy.CurrentHeroLevel = 1;
		State.CurrentGold = CostAt(chompy, 1) + CostAt(chompy, 2);
		Assert.Equal(new double[] { 2, State.CurrentGold, 24 }, Util.NumberOfLevelsToBuy(chompy, int.MaxValue));
		State.CurrentGold -= 1;
		// One gold short of two levels buys only one: the cost of level 1 and 8 × 2 = 16 DPS.
		Assert.Equal(new double[] { 1, CostAt(chompy, 1), 16 }, Util.NumberOfLevelsToBuy(chompy, int.MaxValue));
		State.CurrentGold = 0;
		// With no gold at all MAX still offers one level.
		Assert.Equal(new double[] { 1, CostAt(chompy, 1), 16 }, Util.NumberOfLevelsToBuy(chompy, int.MaxValue));
	}

	[Fact]
	public void GuardianPowersCostTokensAndGiveBenefitsByTheirKind()
	{
		Assert.Equal(1, Util.TokenCostForPower(Power(PowerType.INCREASE_INFINITY_TOKEN_CHANCE, 0)));
		Assert.Equal(8, Util.TokenCostForPower(Power(PowerType.INCREASE_INFINITY_GEM_CHANCE, 3)));
		Assert.Equal(11, Util.TokenCostForPower(Power(PowerType.INCREASE_INFINITY_TOKENS_DROPPED, 4)));
		Assert.Equal(1, Util.TokenCostForPower(Power(PowerType.TRADE_TOKENS_FOR_DPS, 7)));
		// This power's cost grows by 10 a level, 10 at level 0 and 30 at level 2.
		Assert.Equal(10, Util.TokenCostForPower(Power(PowerType.DECREASE_MONSTERS_PER_LEVEL, 0)));
		Assert.Equal(30, Util.TokenCostForPower(Power(PowerType.DECREASE_MONSTERS_PER_LEVEL, 2)));
		Assert.Equal(5, Util.TokenCostForPower(Power(PowerType.INCREASE_TAP_DAMAGE, 4)));

		// Stepped powers give less for each ten levels, down to a floor.
		Assert.Equal(0.5, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_INFINITY_TOKENS_DROPPED, 10)), 4);
		// The first ten levels add 0.05 each (0.5) and the eleventh adds 0.04, giving 0.54.
		Assert.Equal(0.54, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_INFINITY_TOKENS_DROPPED, 11)), 4);
		// Each ten levels adds 0.01 less, down to 0.01: 0.5 + 0.4 + 0.3 + 0.2 + 0.1 for levels
		// 1-50, then 0.1 for 51-60, giving 1.6.
		Assert.Equal(1.6, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_INFINITY_TOKENS_DROPPED, 60)), 4);
		Assert.Equal(0.25, Util.BenefitForGuardianPower(Power(PowerType.IDLE_DPS, 1)), 4);
		// The idle powers start at 0.25 a level and drop by 0.01 each ten levels: 2.5 + 0.24 =
		// 2.74 at level 11.
		Assert.Equal(2.74, Util.BenefitForGuardianPower(Power(PowerType.IDLE_GOLD, 11)), 4);
		// Levels 1-100 give 10 × (0.25 + … + 0.16) = 20.5, and levels 101-200 stay at the floor of
		// 0.15, adding 15, for 35.5.
		Assert.Equal(35.5, Util.BenefitForGuardianPower(Power(PowerType.IDLE_DPS, 200)), 3);
		Assert.Equal(0.03, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_INFINITY_TOKEN_CHANCE, 3)), 4);
		Assert.Equal(0.2, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_GOLD_DROPPED, 4)), 4);
		Assert.Equal(0.5, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_GOLD_DROP_FROM_CHESTS, 2)), 4);
		Assert.Equal(0.4, Util.BenefitForGuardianPower(Power(PowerType.INCREASE_TREASURE_CHESTS, 2)), 4);
		Assert.Equal(0.22, Util.BenefitForGuardianPower(Power(PowerType.TRADE_TOKENS_FOR_DPS, 2)), 4);
		Assert.Equal(0.1, Util.BenefitForGuardianPower(Power(PowerType.DECREASE_BOSS_HEALTH, 5)), 4);
		Assert.Equal(3, Util.BenefitForGuardianPower(Power(PowerType.DECREASE_MONSTERS_PER_LEVEL, 3)), 4);
		Assert.Equal(0.01, Util.BenefitForGuardianPower(Power(PowerType.TEN_X_GOLD_CHANCE, 4)), 4);

		// A power counts only once bought.
		Start(0.1f);
		// A power left at level 0 gives no benefit through the current-state lookup.
		Assert.Equal(0, Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_TAP_DAMAGE));
		State.Guardians[3].Powers[0].PowerLevel = 3;
		Assert.Equal(0.3, Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_TAP_DAMAGE), 4);
		// Level 3 gives +30% on a base tap damage of 1, which makes 1.3.
		Assert.Equal(1.3, HeroController.Instance.CalcTapDamage(), 4);
	}

	[Fact]
	public void AchievementsDescribeThemselvesAndUnlockAtTheirThresholdOnce()
	{
		Start(0.1f);
		AchievementsController controller = AchievementsController.Instance;
		Func<string, AchievementDetails> named = name => controller.Achievements.Find(a => a.AchievementName == name);
		// The count is shown as a number with "TIME" or "TIMES" as it requires.
		Assert.Equal("GO INFINITE 1 TIME", named("TO INFINITY AND ... BACK").AchievementDescription);
		Assert.Equal("GO INFINITE 5 TIMES", named("TRILLION YARD STARE").AchievementDescription);
		Assert.Equal("TAP 14 TIMES IN 1 SECOND", named("TWITCH!").AchievementDescription);
		Assert.Equal("TAP 3 CRITICAL TAPS IN 1 SECOND", named("EFFECTIVE").AchievementDescription);
		// Thresholds use MegaFormat, so 5e12 reads "5,000B".
		Assert.Equal("COLLECT 5,000B GOLD", named("SAVVY SAVER").AchievementDescription);
		Assert.Equal("CLEAR LEVEL 1,000", named("LEVEL COLOSSUS").AchievementDescription);
		Assert.Equal("LEVEL UP A HERO TO 200", named("RENEWED STRENGTH").AchievementDescription);
		Assert.Equal(Constants.GREEN_TEXT + "+1 TAP DAMAGE[-]", named("TO INFINITY AND ... BACK").AchievementBenefitDescription);
		Assert.Equal(Constants.GREEN_TEXT + "+2% DPS[-]", named("SAVVY SAVER").AchievementBenefitDescription);

		// Only the trigger's own kind is judged; reaching the threshold exactly counts; an unlock is reported once.
		State.TapsMade = 999;
		State.BossesKilled = 10;
		// With 999 taps and 10 bosses killed, a TAPS_TAPPED check judges only taps and grants
		// nothing.
		Assert.False(controller.CheckAchievementGranted(AchievementRewardedByType.TAPS_TAPPED));
		State.TapsMade = 1000;
		Assert.True(controller.CheckAchievementGranted(AchievementRewardedByType.TAPS_TAPPED));
		Assert.True(named("TAP TAP TAP").Unlocked);
		// BOSSED stays locked even though its stat is met, because only the checked kind was
		// judged.
		Assert.False(named("LOCAL TAP HERO").Unlocked || named("BOSSED").Unlocked);
		// A second check at the same stat returns false, since the achievement is already
		// unlocked.
		Assert.False(controller.CheckAchievementGranted(AchievementRewardedByType.TAPS_TAPPED));
		Assert.True(controller.CheckAchievementGranted(AchievementRewardedByType.BOSSES_KILLED));
		// TAP TAP TAP and BOSSED each add 1% DPS, and the bonuses multiply: 1.01².
		Assert.Equal(1.01 * 1.01, controller.AchievementsDPSMultiplier, 9);
		State.MaxTapsPerSecond = 28;
		Assert.True(controller.CheckAchievementGranted(AchievementRewardedByType.TAPS_PER_SECOND));
		// A best rate of 28 taps a second unlocks three tap-rate achievements worth 1 + 1 + 2, so
		// tap damage becomes 1 + 4.
		Assert.Equal(1 + 1 + 2, controller.AchievementTapDamageBonus);
		Assert.Equal(1 + 4, HeroController.Instance.CurrentTapDamage);

		// A load judges the saved stats afresh.
		State.TapsMade = 0;
		// Reinitializing judges every achievement against the current stats, so TAP TAP TAP
		// relocks at 0 taps and its 1% drops out, while the boss and tap-rate ones stay.
		controller.InitializeAchievements();
		Assert.False(named("TAP TAP TAP").Unlocked);
		Assert.True(named("BOSSED").Unlocked && named("MULTI POINT ATTACKS").Unlocked);
		Assert.Equal(1.01, controller.AchievementsDPSMultiplier, 9);
		Assert.Equal(4, controller.AchievementTapDamageBonus);

		// Every reward reads as a whole number, as players see it in the window and the banners.
		Assert.All(controller.Achievements, a => Assert.Matches(@"^\[22EE22\]\+\d+(% DPS| TAP DAMAGE)\[-\]$", a.AchievementBenefitDescription));
	}

	[Fact]
	public void ASkillButtonLocksSelectsAndBuysByHeroLevelAndGold()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(1);
		State.Heroes[0].Hired = true;
		GameController.Instance.UpdateGold(1000);
		// The gold and hero-level changes here are followed by 0.6 s of running before the
		// button's look is read.
		Run(0.6f);
		string row = "UI/Heroes/Grid/000001TAPITY/";
		string strike = row + "Info/Skills/000010STRIKE", stab = row + "Info/Skills/000025STAB";
		SkillButtonController button = Get<SkillButtonController>(strike);
		Func<string> context = () => { string s = Do("show " + row + "Info/Context"); return s.Substring(s.IndexOf(": ") + 2); };
		// The icon's tint is compared with the button's disabled tint to tell a greyed skill from
		// a buyable one.
		Func<string, bool> grey = path => Get<UISprite>(path + "/Icon").color == button.DisabledTintColor;
		// A selected skill's frame is scaled to 1.1 and an unselected one to 1.
		Func<string, float> scale = path => Commands.Find(path + "/Frame").transform.localScale.x;

		// Below the hero level it unlocks at, a tap only shows it, however much gold there is.
		Do("click " + strike);
		Assert.Equal("STRIKE INCREASES BASE TAP DAMAGE BY 50% | UNLOCKED AT HERO LVL 10", context());
		Assert.True(grey(strike));
		Assert.Equal(1.1f, scale(strike));
		// A second tap on a skill below its unlock level still buys nothing, even with 1000 gold.
		Do("click " + strike);
		Assert.False(button.SkillDetails.Purchased);
		Assert.Equal(1000, State.CurrentGold);

		// At the level, a coin less than the cost is not enough; gold just equal to it makes it buyable, less locks it again.
		State.Heroes[0].CurrentHeroLevel = 10;
		// 35 is one coin under the 36 cost, so the button stays grey and the context shows only
		// the cost.
		State.CurrentGold = 35;
		Run(0.6f);
		Assert.True(grey(strike));
		Assert.Equal("STRIKE INCREASES BASE TAP DAMAGE BY 50% | SKILL COSTS 36 G", context());
		State.CurrentGold = 36;
		Run(0.6f);
		Assert.False(grey(strike));
		Assert.Equal("STRIKE INCREASES BASE TAP DAMAGE BY 50% | TAP SKILL TO BUY FOR 36 G", context());
		// Dropping to 30 greys the button again, so its state follows gold both ways.
		State.CurrentGold = 30;
		Run(0.6f);
		Assert.True(grey(strike));
		State.CurrentGold = 36;
		Run(0.6f);
		Do("click " + strike);
		Assert.True(button.SkillDetails.Purchased);
		// Buying spends exactly 36, taking gold to 0, and hides the cost.
		Assert.Equal(0, State.CurrentGold);
		Assert.False(Commands.Find(strike + "/Cost").activeSelf);

		// Selecting another skill unselects the first; a bought skill is never bought again.
		Do("click " + stab);
		Assert.Equal(1f, scale(strike));
		Assert.Equal(1.1f, scale(stab));
		State.CurrentGold = 1000;
		Do("click " + strike);
		Do("click " + strike);
		// A bought skill's context has no buy text after the separator, and two more taps spend
		// nothing.
		Assert.Equal("STRIKE INCREASES BASE TAP DAMAGE BY 50% | ", context());
		Assert.Equal(1000, State.CurrentGold);
		Assert.Equal(1, State.HeroSkillsBought);
	}
}
