// Jobs 7-12 as a player meets them: heroes, skills, achievements, infinity and the guardians, idle mode and
// offline progress.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the progression features through the UI: hiring and levelling heroes, buying skills,
/// achievements with their banners and window, going infinite, guardian powers at infinity, the
/// idle bonus and earnings while away. Shown reads a label as the screen shows it, Active tests
/// whether an object exists and is active in the hierarchy, and Hold keeps a press past the length
/// of a tap. Hold adds half a second of real time on top of the game time it runs. The facts also
/// call the controllers directly to set up heroes, gold and tokens, then check the result in State
/// and in the labels.
/// </summary>
public class ProgressTests : GameTest
{
	/// <summary>
	/// Row prefix of the hero grid; at infinity the same grid holds guardian powers.
	/// </summary>
	const string Heroes = "UI/Heroes/Grid/";
	const string Window = "UI/Infinity/Token Window/";

	/// A label's text as the screen shows it (colour codes gone, line breaks as " | ").
	static string Shown(string path)
	{
		string line = Do("show " + path);
		// Everything after the first ": " is kept, so a ": " inside the label's own text survives.
		return line.Substring(line.IndexOf(": ") + 2);
	}

	static bool Active(string path)
	{
		GameObject found = Commands.Find(path);
		// False both for a missing object and for one whose parent is inactive.
		return found != null && found.activeInHierarchy;
	}

	/// A press held past the half second a tap may last, with the given game time between press and release.
	static void Hold(string path, float seconds)
	{
		Do("press " + path);
		Run(seconds);
		// The sleep is real time on top of the game time, so the press lasts longer than a tap by
		// the wall clock as well.
		Thread.Sleep(550);
		Do("release " + path);
	}

	[Fact]
	public void HeroesAreHiredLevelledByTheChosenAmountOrByHoldingAndTheirDPSHurtsTheMonster()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(1);
		HeroController.Instance.AddHeroForLevel(5);
		// The heroes are added and the gold given directly, and 0.6 s of running lets the rows
		// show them before they are read.
		GameController.Instance.UpdateGold(100);
		Run(0.6f);
		HeroDetails chompy = State.Heroes[1];
		string row = Heroes + "000005CHOMPY/";
		Assert.Equal("HIRE | 73", Shown(row + "Action Button/Label"));
		Assert.Equal("HIRE: 73 (+8 DPS)", Shown(row + "Details"));

		Do("click " + Heroes + "000001TAPITY/Action Button");
		Do("click " + row + "Action Button");
		Assert.True(State.Heroes[0].Hired && chompy.Hired);
		// With the 73 shown on the button, 100 − 10 − 73 = 17 gold remains.
		Assert.Equal(100 - 10 - chompy.HeroCost, State.CurrentGold);
		Assert.Equal("NEXT LEVEL: 2 TAP DAMAGE", Shown(Heroes + "000001TAPITY/Details"));
		// Each level adds 8 DPS, so level 2 would give 16.
		Assert.Equal("DPS: 8 NEXT LVL: 16", Shown(row + "Details"));
		Assert.Equal("LVL 1", Text(row + "Level"));
		Assert.Equal("8", Text("UI/Top/DPS"));
		double hp = MonsterController.Instance.CurrentHP;
		Run(1);
		// One second of 8 DPS takes 8 HP, checked to within 0.01.
		Assert.Equal(hp - 8, MonsterController.Instance.CurrentHP, 0.01);

		// The power pack's button picks how many levels a tap buys.
		MenuController.Instance.PowerPackUnlock(false);
		GameController.Instance.UpdateGold(1e7);
		// Each click on the button moves through X10, X25 and X100 in turn, starting from X1.
		foreach (int levels in new int[] { 10, 25, 100 })
		{
			Do("click UI/Top/Power Pack/Levels To Buy Button");
			Assert.Equal("X" + levels, Text("UI/Top/Power Pack/Levels To Buy Button/Label"));
			Run(0.6f);
			// The cost is read before the click, so the label, the levels gained and the gold
			// spent are all tied to NumberOfLevelsToBuy.
			double cost = Util.NumberOfLevelsToBuy(chompy, levels)[1];
			Assert.Equal("X" + levels + " | " + cost.MegaFormat(), Shown(row + "Action Button/Label"));
			int level = chompy.CurrentHeroLevel;
			double gold = State.CurrentGold;
			Do("click " + row + "Action Button");
			Assert.Equal(level + levels, chompy.CurrentHeroLevel);
			Assert.Equal(gold - cost, State.CurrentGold);
		}
		Do("click UI/Top/Power Pack/Levels To Buy Button");
		Assert.Equal("MAX", Text("UI/Top/Power Pack/Levels To Buy Button/Label"));
		Run(0.6f);
		Do("click " + row + "Action Button");
		// After MAX the remaining gold is below the cost of the next level, which the rule now
		// reads at the new level.
		Assert.InRange(State.CurrentGold, 0, Util.CostForHeroToLevel(chompy) - 1);
		Assert.True(chompy.CurrentHeroLevel > 136);

		// Back to X1: holding buys one level after another; a drag before the first one cancels the hold.
		Do("click UI/Top/Power Pack/Levels To Buy Button");
		GameController.Instance.UpdateGold(1e12);
		Run(0.6f);
		int before = chompy.CurrentHeroLevel;
		// Two seconds of holding buys at least two levels, one after another.
		Hold(row + "Action Button", 2);
		Assert.True(chompy.CurrentHeroLevel >= before + 2, "held: " + (chompy.CurrentHeroLevel - before));
		before = chompy.CurrentHeroLevel;
		Do("press " + row + "Action Button");
		// A drag before the first repeat cancels the hold, so no level is bought even after 2 s.
		Do("drag " + row + "Action Button");
		Run(2);
		Do("release " + row + "Action Button");
		Assert.Equal(before, chompy.CurrentHeroLevel);
		Assert.Equal(HeroController.Instance.CurrentDPS.MegaFormat(), Text("UI/Top/DPS"));
	}

	[Fact]
	public void ASkillIsSeenOnTheFirstTapAndBoughtOnTheSecondAndBuyAllSkillsBuysTheRest()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(1);
		GameController.Instance.UpdateGold(1000);
		Run(0.6f);
		// The first click hires, and the other nine raise the level from 1 to 10, where STRIKE
		// unlocks.
		for (int i = 0; i < 10; i++)
		{
			Do("click " + Heroes + "000001TAPITY/Action Button");
		}
		HeroDetails tapity = State.Heroes[0];
		Assert.Equal(10, tapity.CurrentHeroLevel);
		string skill = Heroes + "000001TAPITY/Info/Skills/000010STRIKE";
		double gold = State.CurrentGold;

		Do("click " + skill);
		Assert.False(tapity.Skills[0].Purchased);
		Assert.Equal("STRIKE INCREASES BASE TAP DAMAGE BY 50% | TAP SKILL TO BUY FOR 36 G", Shown(Heroes + "000001TAPITY/Info/Context"));
		Do("click " + skill);
		Assert.True(tapity.Skills[0].Purchased);
		// The first tap only selects; the second spends the skill's 36 gold.
		Assert.Equal(gold - 36, State.CurrentGold);
		// Tap damage at level 10 is 10, and STRIKE's +50% makes 15.
		Assert.Equal(10 * 1.5, HeroController.Instance.CurrentTapDamage);
		Assert.False(Active(skill + "/Cost"));

		// With the power pack, one button buys every skill the heroes have reached and the gold covers.
		MenuController.Instance.PowerPackUnlock(false);
		tapity.CurrentHeroLevel = 100;
		GameController.Instance.UpdateGold(1e5);
		Run(0.6f);
		gold = State.CurrentGold;
		Do("click UI/Top/Power Pack/Buy All Skills Button");
		Assert.All(tapity.Skills, s => Assert.True(s.Purchased));
		// The four skills left at level 100 cost 90, 390, 1674 and 7192.
		Assert.Equal(gold - 90 - 390 - 1674 - 7192, State.CurrentGold);
		// 1 bought by hand plus the 4 bought by the button gives 5.
		Assert.Equal(5, State.HeroSkillsBought);
		// The button hides once every skill the heroes have reached is bought.
		Assert.False(Active("UI/Top/Power Pack/Buy All Skills Button"));
	}

	[Fact]
	public void StatsUnlockAchievementsWithSpacedBannersBonusesAndDetailsInTheWindow()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(5);
		State.Heroes[1].Hired = true;
		HeroController.Instance.ReCalcDamage();
		double dps = HeroController.Instance.CurrentDPS;

		// 5e12 gold collected reaches HOARDER and SAVVY SAVER (+1% and +2% DPS); their banners come 4 s apart.
		GameController.Instance.UpdateGold(5e12);
		AchievementsController achievements = AchievementsController.Instance;
		// The first two achievements unlock, while the third, MONEYBAGS, needs more gold.
		Assert.True(achievements.Achievements[0].Unlocked && achievements.Achievements[1].Unlocked);
		Assert.False(achievements.Achievements[2].Unlocked);
		// The two DPS bonuses multiply: ×1.01 × 1.02.
		Assert.Equal(dps * 1.01 * 1.02, HeroController.Instance.CurrentDPS, 1e-9);
		Run(0.5f);
		Assert.Equal("HOARDER", Text("UI/Notifications/Achievement Banner(Clone)/Name"));
		Assert.Equal("COLLECT 500K GOLD", Text("UI/Notifications/Achievement Banner(Clone)/Description"));
		// The first banner is gone by 3.7 s, and the second shows by 4.5 s.
		Run(3.2f);
		Assert.False(Active("UI/Notifications/Achievement Banner(Clone)"));
		Run(0.8f);
		Assert.Equal("SAVVY SAVER", Text("UI/Notifications/Achievement Banner(Clone)/Name"));

		// 14 taps in one second: TWITCH! adds one tap damage.
		for (int i = 0; i < 14; i++)
		{
			Do("click UI/Tap Area");
		}
		// Tap damage goes from 1 to 2.
		Run(1);
		Assert.Equal(1, achievements.AchievementTapDamageBonus);
		Assert.Equal("2", Text("UI/Top/Tap Damage"));

		Do("click UI/Top/Menu Button");
		Do("click UI/Menu/Window/Achievements Button");
		string grid = "UI/Menu/Window/Achievements Tab/Items/Grid/";
		// The lock sprite is enabled only on locked achievements.
		Assert.False(Get<UISprite>(grid + "000000/Lock").enabled);
		Assert.True(Get<UISprite>(grid + "000002/Lock").enabled);
		Do("click " + grid + "000000/Button");
		Assert.Equal(Constants.GREEN_TEXT + "HOARDER", Text("UI/Menu/Window/Achievements Tab/Title"));
		Assert.Equal("COLLECT 500K GOLD +1% DPS", Shown("UI/Menu/Window/Achievements Tab/Description"));
		Do("click " + grid + "000002/Button");
		Assert.Equal(Constants.RED_TEXT + "MONEYBAGS", Text("UI/Menu/Window/Achievements Tab/Title"));
	}

	[Fact]
	public void GoingInfiniteAfterConfirmingKeepsTheTokensAndStartsTheRunAgain()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(5);
		State.Heroes[1].Hired = true;
		State.Heroes[1].Skills[0].Purchased = true;
		State.HighestClearedLevel = 11;
		GameController.Instance.UpdateGold(500);
		// The first argument is active tokens and the second inactive, as the "0 +3" count shows.
		GameController.Instance.UpdateInfinityTokens(0, 3);
		GameController.Instance.LevelSelected(12);
		Run(1);
		Assert.Equal("0 +3", Shown("UI/Top/Token Button/Count"));

		Do("click UI/Top/Token Button");
		string text = Text(Window + "Text");
		Assert.Contains("YOU CURRENTLY HAVE 0 ACTIVE TOKENS.", text);
		// Each token gives +10% DPS, so 3 give +30%.
		Assert.Contains("ACTIVATE 3 TOKENS (+30% DPS)", text);
		Do("click " + Window + "Go Infinite Button");
		// Going infinite asks for confirmation, and the return button is hidden while it does.
		Assert.Equal("ARE YOU SURE?", Text(Window + "Text"));
		Assert.False(Active(Window + "Return Button"));
		// Cancel brings back the first text and changes nothing, leaving play on level 12.
		Do("click " + Window + "Cancel Button");
		Assert.Equal(text, Text(Window + "Text"));
		Assert.False(Active(Window + "Confirm Button"));
		Assert.Equal(12, State.CurrentLevel);

		Do("click " + Window + "Go Infinite Button");
		Do("click " + Window + "Confirm Button");
		// 1.5 s lets the window close and the run reset before the state is read.
		Run(1.5f);
		Assert.False(Active(Window));
		// All inactive tokens become active and the run starts over: level 1, nothing cleared, no
		// gold, and the heroes relocked with their skills unbought.
		Assert.Equal(3, State.ActiveInfinityTokens);
		Assert.Equal(0, State.InactiveInfinityTokens);
		Assert.Equal(1, State.TimesGoneInfinite);
		Assert.Equal(1, State.CurrentLevel);
		Assert.Equal(0, State.HighestClearedLevel);
		Assert.Equal(0, State.CurrentGold);
		Assert.False(State.Heroes[1].Hired || State.Heroes[1].Unlocked || State.Heroes[1].Skills[0].Purchased);
		// The hero rows are rebuilt, so the level-5 hero's row is gone.
		Assert.Null(Commands.Find(Heroes + "000005CHOMPY"));
		Assert.Equal("3", Text("UI/Top/Token Button/Count"));
		Assert.Equal("0", Text("UI/Top/Gold"));
		// TO INFINITY AND ... BACK: +1 tap damage.
		Assert.Equal(1, AchievementsController.Instance.AchievementTapDamageBonus);
	}

	[Fact]
	public void GuardiansTurnAndSellPowersForTokensThenTheGameResumes()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(1);
		PlayerPrefs.SetInt(Constants.USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON, 1);
		// 20 active tokens are enough to visit the guardians and buy several power levels.
		GameController.Instance.UpdateInfinityTokens(20, 0);
		Do("click UI/Top/Token Button");
		Run(1.5f);
		// At infinity the level is the special infinity level, the grid lists the guardian's
		// powers in place of heroes, and the gold display is hidden.
		Assert.True(InfinityController.Instance.AtInfinity);
		Assert.Equal(Constants.INFINITY_LEVEL, State.CurrentLevel);
		Assert.Equal("COCOMAMA", Text("UI/Infinity/Guardian UI/Name"));
		Assert.NotNull(Commands.Find(Heroes + "0001ATROPHY"));
		Assert.Null(Commands.Find(Heroes + "000001TAPITY"));
		Assert.False(Active("UI/Top/Gold"));

		// The scene has drifted a little below its exact angle; the turn still faces the next guardian.
		LevelSelectController.Instance.CurrentlyLoadedScenes[0].transform.localRotation = Quaternion.Euler(0f, -0.01f, 0f);
		Do("click UI/Infinity/Guardian UI/Right Button");
		Run(1.2f);
		Assert.Equal("APOCATEQ", Text("UI/Infinity/Guardian UI/Name"));
		Assert.Equal("GUARDIAN OF POWER", Text("UI/Infinity/Guardian UI/Title"));
		// FURY is the tap-damage power that ProgressRuleTests raises through
		// State.Guardians[3].Powers[0].
		PowerDetails fury = State.Guardians[3].Powers[0];
		string button = Heroes + "0001FURY/Action Button";
		Assert.Equal("BUY FOR | 1 TOKEN", Shown(button + "/Label"));
		Do("click " + button);
		Assert.Equal(1, fury.PowerLevel);
		// Level 1 costs 1 token, leaving 19; the next level costs 2.
		Assert.Equal(19, State.ActiveInfinityTokens);
		Assert.Equal("LVL UP | 2", Shown(button + "/Label"));
		// One level of FURY gives +10% on a tap damage of 1, making 1.1.
		Assert.Equal(1.1, HeroController.Instance.CurrentTapDamage, 1e-6);
		Hold(button, 2);
		Assert.True(fury.PowerLevel >= 3, "held to level " + fury.PowerLevel);
		// Reaching level n costs 1 + 2 + … + n = n(n + 1) / 2 tokens, e.g. 6 for level 3, leaving
		// 14.
		Assert.Equal(20 - fury.PowerLevel * (fury.PowerLevel + 1) / 2, State.ActiveInfinityTokens);

		// Turning left returns to the guardian shown first.
		Do("click UI/Infinity/Guardian UI/Left Button");
		Run(1.2f);
		Assert.Equal("COCOMAMA", Text("UI/Infinity/Guardian UI/Name"));

		Do("click UI/Top/Token Button");
		// Returning leaves infinity, brings back level 1 with the hero rows and the gold display,
		// and a live monster.
		Do("click " + Window + "Return Button");
		Run(1.5f);
		Assert.False(InfinityController.Instance.AtInfinity);
		Assert.Equal(1, State.CurrentLevel);
		Assert.NotNull(Commands.Find(Heroes + "000001TAPITY"));
		Assert.Null(Commands.Find(Heroes + "0001ATROPHY"));
		Assert.True(Active("UI/Top/Gold"));
		Assert.Equal(MonsterState.ALIVE, MonsterController.Instance.CurrentMonsterState);
	}

	[Fact]
	public void AnIdlePowerGivesItsBonusAfterAWhileWithoutATapAndATapEndsIt()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(5);
		State.Heroes[1].Hired = true;
		HeroController.Instance.ReCalcDamage();
		double dps = HeroController.Instance.CurrentDPS;
		// Idle time is taken from TimeIdleBroken, and 10 s without a tap is not enough to go idle
		// without an idle power.
		GameController.Instance.TimeIdleBroken = DateTime.Now.AddSeconds(-10);
		Run(0.1f);
		// With no idle power bought, the game is not idle even after 10 s.
		Assert.False(GameController.Instance.Idle);

		// CONQUEST: +25% DPS while idle.
		State.Guardians[0].Powers[3].PowerLevel = 1;
		Run(0.1f);
		Assert.True(GameController.Instance.Idle);
		Assert.Equal(dps * 1.25, HeroController.Instance.CurrentDPS, 1e-9);
		Do("click UI/Tap Area");
		Assert.False(GameController.Instance.Idle);
		// The tap resets idle and DPS returns exactly to its value before the bonus.
		Assert.Equal(dps, HeroController.Instance.CurrentDPS);
	}

	[Fact]
	public void TimeAwayEarnsGoldAndLevelsShownOnTheNextStart()
	{
		StartAndSkipIntro();
		HeroController.Instance.AddHeroForLevel(5);
		State.Heroes[1].Hired = true;
		State.Heroes[1].CurrentHeroLevel = 50;
		MenuController.Instance.PowerPackUnlock(false);
		// SaveTime is moved an hour back and saved, so the next start counts an hour away.
		State.SaveTime = DateTime.Now.AddHours(-1);
		Serializer.Save(Constants.SAVE_GAME_FILENAME, State);

		// On restart the hour away is played out: levels cleared, gold earned and monsters killed,
		// all reported in the welcome message.
		Restart();
		Assert.True(State.CurrentLevel > 1);
		Assert.True(State.HighestClearedLevel > 0);
		Assert.True(State.CurrentGold > 0);
		Assert.True(State.MonstersKilled > 0);
		string shown = Do("show UI/Menu");
		Assert.Contains("WELCOME BACK!", shown);
		// The message uses MegaFormat for the kill count and the gold.
		Assert.Contains("WHILE YOU WERE AWAY YOUR HEROES DEFEATED " + State.MonstersKilled.MegaFormat() + " MONSTERS", shown);
		Assert.Contains("CLEARED " + State.HighestClearedLevel + " LEVELS AND COLLECTED " + State.CurrentGold.MegaFormat() + " GOLD!", shown);
		Assert.Equal(State.CurrentGold.MegaFormat(), Text("UI/Top/Gold"));
	}
}
