// The play jobs: start, save and load, tapping, kills and loot, levels and bosses, each driven through the
// host's scenes and commands as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game end to end through the scene host, the way a player would. Each fact starts or
/// restarts the game and advances frames of game time. It acts on UI objects found by their scene
/// paths, then checks State, the singleton controllers and the labels at those paths. The helpers
/// at the bottom step frames until a time is reached or the monster is alive, force kills, dismiss
/// dialogs and read saves back from PlayerPrefs. Controllers are singletons and saves live in
/// PlayerPrefs, so every step within a fact sees what the earlier steps left, and the order of
/// steps matters.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// The button of the cloned notification dialog; CloseDialogs keeps looking up this path until
	/// no dialog is left.
	/// </summary>
	const string DialogButton = "UI/Notifications/Dialog(Clone)/Button";

	[Fact]
	public void StartShowsTheVersionAndANewGameOnLevelOneWithTheBossIntroAndUpdateNotesThenATip()
	{
		Driver.LoadScene(0);
		UILabel version = Get<UILabel>("Loading/Version");
		Run(1);
		Assert.Equal("V0.6.11", version.text);
		Assert.Null(Commands.Find("Loading"));
		Assert.Equal(1, State.CurrentLevel);
		Assert.Equal("CMDR. TAPITY, LVL 1", Text("UI/Bottom/Monster Name"));
		// A first run shows both the update overlay and the first hero's intro dialog, and no tip
		// dialog.
		Assert.Equal("UPDATED TO V0.6.11!", Text("UI/Notifications/Info Overlay(Clone)/Title"));
		Assert.Equal(State.Heroes[0].IntroDialog[0], Text("UI/Notifications/Dialog(Clone)/Text"));
		Assert.Null(Commands.Find("UI/Menu/Generic Dialog(Clone)"));

		// On the second start neither the update overlay nor the intro dialog comes back, and the
		// first tip is shown in their place.
		Restart();
		Assert.Equal("TIP!", Text("UI/Menu/Generic Dialog(Clone)/Title"));
		Assert.Equal(DataController.Tips[0], Text("UI/Menu/Generic Dialog(Clone)/Text"));
		Assert.Null(Commands.Find("UI/Notifications/Info Overlay(Clone)"));
		Assert.Null(Commands.Find("UI/Notifications/Dialog(Clone)"));
	}

	[Fact]
	public void SavesEveryTenSecondsWithABackupEveryMinuteAndARestartResumesOrFallsBackToTheBackup()
	{
		Start();
		// 111 is set after startup, so it shows up only in saves written from now on.
		State.CurrentGold = 111;
		RunTo(4.9f);
		Assert.Null(Saved(Constants.SAVE_GAME_BACKUP_FILENAME));
		// At 4.9 s the main save still holds the 0 it had at startup, and no backup has been
		// written yet.
		Assert.Equal(0, (double)Saved(Constants.SAVE_GAME_FILENAME)["CurrentGold"]);
		RunTo(5.5f);
		// The backup is first written between 4.9 s and 5.5 s, so it records 111 while the main
		// save still holds 0.
		Assert.Equal(111, (double)Saved(Constants.SAVE_GAME_BACKUP_FILENAME)["CurrentGold"]);
		State.CurrentGold = 222;
		RunTo(9.9f);
		Assert.Equal(0, (double)Saved(Constants.SAVE_GAME_FILENAME)["CurrentGold"]);
		// The main save at 10 s picks up 222; the backup keeps 111 until its next write.
		RunTo(10.5f);
		Assert.Equal(222, (double)Saved(Constants.SAVE_GAME_FILENAME)["CurrentGold"]);
		RunTo(64.9f);
		Assert.Equal(111, (double)Saved(Constants.SAVE_GAME_BACKUP_FILENAME)["CurrentGold"]);
		RunTo(65.5f);
		// The backup is next written between 64.9 s and 65.5 s, a minute after its first write,
		// and takes the current 222.
		Assert.Equal(222, (double)Saved(Constants.SAVE_GAME_BACKUP_FILENAME)["CurrentGold"]);
		State.CurrentGold = 333;
		// Running to 70.5 s passes the 70 s main save, so 333 reaches the main file but not the
		// backup.
		RunTo(70.5f);

		Restart();
		Assert.Equal(333, State.CurrentGold);
		Assert.Equal("333", Text("UI/Top/Gold"));

		PlayerPrefs.SetString(Constants.SAVE_GAME_FILENAME, "not a save");
		Restart();
		Assert.Equal(222, State.CurrentGold);
		Assert.Equal(222, (double)Saved(Constants.SAVE_GAME_FILENAME)["CurrentGold"]);
	}

	[Fact]
	public void AnOldBinarySaveLoadsWithTheCurrentDefinitionsLaidOver()
	{
		// These lists are built fresh before the old save is made, so they hold the current
		// definitions that the loaded state is compared against, untouched by the edits below.
		List<HeroDetails> heroes = HeroDetailsInitializer.InitializeHeroAndSkillDetails();
		List<GuardianDetails> guardians = GuardianDetailsInitializer.InitializeGuardianAndPowerDetails();
		GameState old = new GameState { CurrentLevel = 7, HighestClearedLevel = 6, CurrentGold = 5000, ActiveInfinityTokens = 3, InactiveInfinityTokens = 2 };
		old.Heroes = HeroDetailsInitializer.InitializeHeroAndSkillDetails();
		old.Heroes.RemoveAt(old.Heroes.Count - 1);
		HeroDetails hero = old.Heroes[1];
		// A wrong name and cost go in next to real progress (level 7, hired), so the load can be
		// seen to keep the progress and take the names and costs from the definitions.
		hero.HeroName = "OLD NAME";
		hero.HeroCost = 1;
		hero.Unlocked = hero.Hired = true;
		hero.CurrentHeroLevel = 7;
		hero.Skills.RemoveAt(hero.Skills.Count - 1);
		old.Guardians = GuardianDetailsInitializer.InitializeGuardianAndPowerDetails();
		old.Guardians[0].GuardianName = "OLD GUARDIAN";
		old.Guardians[0].Powers[0].PowerName = "OLD POWER";
		old.Guardians[0].Powers[0].PowerLevel = 2;
		MemoryStream ms = new MemoryStream();
#pragma warning disable SYSLIB0011
		new BinaryFormatter().Serialize(ms, old);
#pragma warning restore SYSLIB0011
		PlayerPrefs.SetString(Constants.SAVE_GAME_FILENAME, Convert.ToBase64String(ms.ToArray()));

		Start();
		Assert.Equal(7, State.CurrentLevel);
		Assert.Equal(5000, State.CurrentGold);
		// The old save left the total at its default, and the loaded state reports 3 active + 2
		// inactive = 5.
		Assert.Equal(5, State.TotalInfinityTokensEarned);
		Assert.Equal(heroes.Count, State.Heroes.Count);
		hero = State.Heroes[1];
		Assert.Equal(heroes[1].HeroName, hero.HeroName);
		Assert.Equal(heroes[1].HeroCost, hero.HeroCost);
		Assert.Equal(7, hero.CurrentHeroLevel);
		Assert.True(hero.Hired);
		Assert.Equal(heroes[1].Skills.Select(s => s.SkillName), hero.Skills.Select(s => s.SkillName));
		Assert.Equal(guardians[0].GuardianName, State.Guardians[0].GuardianName);
		Assert.Equal(guardians[0].Powers[0].PowerName, State.Guardians[0].Powers[0].PowerName);
		Assert.Equal(2, State.Guardians[0].Powers[0].PowerLevel);
		// The hero grid row is found under the current name, so the UI is built from the merged
		// state.
		Assert.NotNull(Commands.Find("UI/Heroes/Grid/000005" + heroes[1].HeroName));
	}

	[Fact]
	public void TappingHurtsTheMonsterWithCriticalsLabelsStatsAndAchievements()
	{
		StartAndSkipIntro();
		WaitAlive();
		MonsterController monster = MonsterController.Instance;
		// A chance of 1 makes the tap critical: the label reads "-2" in the large 80-point font.
		HeroController.Instance.CriticalTapChance = 1;
		Do("click UI/Tap Area");
		UILabel hit = Get<UILabel>("UI/Spawned Items/Hit Label(Clone)");
		Assert.Equal("-2", hit.text);
		Assert.Equal(80, hit.fontSize);
		// The label is rounded, while the monster's 100 HP drops by about 2, within 1.8 to 2.2.
		Assert.InRange(100 - monster.CurrentHP, 1.8, 2.2);
		Assert.Equal(monster.CurrentHP.MegaFormat(), Text("UI/Bottom/Monster HP"));
		Assert.Equal(1, State.TapsMade);

		// Running past one second closes the one-second window, so the single critical is recorded
		// as the best per second.
		Run(1.1f);
		Assert.Equal(1, State.MaxCriticalTapsPerSecond);
		HeroController.Instance.CriticalTapChance = 0;
		// 1e6 HP keeps the monster alive through every tap below.
		monster.CurrentHP = 1e6;
		State.TapsMade = 900;
		// 105 taps come in at once, yet TapsMade rises from 900 to only 1000 and the best rate
		// reads 100, so taps past 100 in a second are not counted.
		for (int i = 0; i < 105; i++)
		{
			Do("click UI/Tap Area");
		}
		Assert.Equal(1000, State.TapsMade);
		// A tap that is not critical uses the 40-point font.
		Assert.Equal(40, Get<UILabel>("UI/Spawned Items/Hit Label(Clone)").fontSize);
		Run(1.1f);
		Assert.Equal(100, State.MaxTapsPerSecond);
		Assert.Equal(1, State.MaxCriticalTapsPerSecond);
		Assert.True(Achievement("TAP TAP TAP").Unlocked);
		Assert.True(Achievement("FINGER OF THE GODS").Unlocked);
		// EFFECTIVE needs 3 critical taps in a second and only one was made.
		Assert.False(Achievement("EFFECTIVE").Unlocked);
		Assert.Equal("8", Text("UI/Top/Tap Damage"));
	}

	[Fact]
	public void AKillDropsCoinsThatSplitTheGoldAndArePickedUpByTapOrAfterFiveSeconds()
	{
		StartAndSkipIntro();
		Kill();
		Run(1.2f);
		List<CoinAnimator> coins = Coins("Coin(Clone)");
		// The 10 gold is split into 8 to 10 coins, so each coin is worth 1 or 2.
		Assert.InRange(coins.Count, 8, 10);
		Assert.Equal(10, coins.Sum(c => c.CoinValue));
		Assert.All(coins, c => Assert.Equal("gold_coin", c.CoinSprite.spriteName));
		Assert.Equal(0, State.CurrentGold);

		// Tapping one coin collects only that coin's 1 or 2 gold.
		Do("click UI/Spawned Items/Coin(Clone)/Sprite");
		double first = State.CurrentGold;
		Assert.InRange(first, 1, 2);
		// At 4.2 s after the kill the other coins are still uncollected; by 6.2 s all of them are,
		// giving the full 10.
		Run(3);
		Assert.Equal(first, State.CurrentGold);
		Run(2);
		Assert.Equal(10, State.CurrentGold);
		Assert.Equal("10", Text("UI/Top/Gold"));
	}

	[Fact]
	public void ChestsPlatinumTokensFromLevelThirtyAndGemsFromLevelHundredFiveDrop()
	{
		StartAndSkipIntro();
		// Both powers are set to levels far above anything bought in play, so this kill brings the
		// chest and the silver coins checked below.
		SetPower(PowerType.INCREASE_TREASURE_CHESTS, 500);
		SetPower(PowerType.TEN_X_GOLD_CHANCE, 400);
		// HighestClearedLevel is set first, so LevelSelected can move to the level just above it;
		// the same pattern opens levels 30 and 105.
		State.HighestClearedLevel = 1;
		GameController.Instance.LevelSelected(2);
		Kill();
		// A chest monster's name is drawn in the gold font.
		Assert.Same(Scenes.GoldFont, Get<UILabel>("UI/Bottom/Monster Name").bitmapFont);
		Run(1);
		List<CoinAnimator> coins = Coins("Coin(Clone)");
		Assert.InRange(coins.Count, 12, 16);
		// The chest's 120 gold is split into 12 to 16 silver coins and is all collected after 5
		// more seconds.
		Assert.Equal(120, coins.Sum(c => c.CoinValue));
		Assert.All(coins, c => Assert.Equal("silver_coin", c.CoinSprite.spriteName));
		Run(5);
		Assert.Equal(120, State.CurrentGold);

		State.HighestClearedLevel = 29;
		GameController.Instance.LevelSelected(30);
		Kill();
		Run(1);
		// From level 30 a kill also drops one infinity token, worth 1.
		Assert.Equal(1, Coins("Infinity Token(Clone)").Sum(c => c.CoinValue));
		Do("click UI/Spawned Items/Infinity Token(Clone)/Sprite");
		Assert.Equal(1, State.InactiveInfinityTokens);
		// The count reads active tokens, then "+" and the inactive ones, so a picked-up token
		// waits as inactive.
		Assert.Equal("0 +1", Do("show UI/Top/Token Button/Count").Split(": ")[1]);

		State.HighestClearedLevel = 104;
		GameController.Instance.LevelSelected(105);
		Kill();
		Run(1);
		// From level 105 a kill drops an infinity gem, which goes to State.Heroes[1] and adds to
		// TotalGemsFound.
		Assert.Equal(1, Coins("Infinity Gem(Clone)").Sum(c => c.CoinValue));
		Do("click UI/Spawned Items/Infinity Gem(Clone)/Sprite");
		Assert.Equal(1, State.Heroes[1].InfinityGems);
		Assert.Equal(1, State.TotalGemsFound);
	}

	[Fact]
	public void LevelsClearAfterTenKillsAndTheBarSelectsScrollsNamesAreasAndAutoAdvances()
	{
		StartAndSkipIntro();
		State.HighestClearedLevel = 1;
		GameController.Instance.LevelSelected(2);
		Assert.Contains("VILLAGE\nLEVEL 2", Notices());
		for (int i = 0; i < 10; i++)
		{
			// The progress label counts kills out of 10, and the cleared notice appears only after
			// the tenth.
			Assert.Equal(i + "/10", Text("UI/Bottom/Level Progress"));
			Assert.DoesNotContain(Constants.TEXT_LEVEL_CLEARED, Notices());
			Kill();
		}
		Assert.Equal("10/10", Text("UI/Bottom/Level Progress"));
		Assert.Contains(Constants.TEXT_LEVEL_CLEARED, Notices());
		Assert.Equal(2, State.HighestClearedLevel);
		// After clearing 2 the bar shows the cleared levels plus the next one, with the arrow on
		// the selected level 2.
		Assert.Equal(new[] { "1", "2", "3" }, BarLevels());
		Assert.True(Commands.Find("UI/Level Select/select 2 level/Arrow").activeSelf);
		// Scrolling right to the end of the bar hides the right arrow.
		Do("click UI/Level Select/Right Arrow");
		Assert.False(Commands.Find("UI/Level Select/Right Arrow").activeSelf);
		Do("click UI/Level Select/select 3 level");
		Assert.Equal(3, State.CurrentLevel);

		State.HighestClearedLevel = 20;
		GameController.Instance.LevelSelected(21);
		Assert.Contains("SKY DOJO\nLEVEL 21", Notices());
		Run(1);
		// Level 21 is in the SKY DOJO area, whose scenery holds only "pit".
		Assert.Equal(new[] { "pit" }, Kids("World/Scenery"));
		// Holding the left arrow keeps scrolling for 2 s, from levels around 21 down to 15-19.
		Do("press UI/Level Select/Left Arrow");
		Run(2);
		Assert.Equal(new[] { "15", "16", "17", "18", "19" }, BarLevels());
		// The release comes more than half a second of real time after the press, so it ends a
		// hold and is not also taken as a tap; the bar does not move further.
		Thread.Sleep(550);
		Do("release UI/Level Select/Left Arrow");
		Run(1);
		Assert.Equal(new[] { "15", "16", "17", "18", "19" }, BarLevels());

		// Unlocking the power pack shows the auto-advance button in its running (FF) state.
		MenuController.Instance.PowerPackUnlock(false);
		Assert.True(Commands.Find("UI/Top/Power Pack/Auto Advance Button/FF Icon").activeInHierarchy);
		State.Heroes[4].Unlocked = true;
		GameController.Instance.LevelSelected(20);
		Kill();
		Run(1);
		// One kill clears level 20, and auto-advance moves on after more than 1 s but within 2 s.
		Assert.Equal(20, State.CurrentLevel);
		Run(1);
		Assert.Equal(21, State.CurrentLevel);
		Assert.Contains("SKY DOJO\nLEVEL 21", Notices());
		// Clicking the button pauses auto-advance, so a later clear stays on level 20 even after 3
		// s.
		Do("click UI/Top/Power Pack/Auto Advance Button");
		Assert.True(Commands.Find("UI/Top/Power Pack/Auto Advance Button/Paused Icon").activeSelf);
		GameController.Instance.LevelSelected(20);
		Kill();
		Run(3);
		Assert.Equal(20, State.CurrentLevel);
	}

	[Fact]
	public void ABossFailedInThirtySecondsSendsBackWithAutoAdvanceOffAndAOneTimeDialog()
	{
		StartAndSkipIntro();
		MenuController.Instance.PowerPackUnlock(false);
		State.HighestClearedLevel = 4;
		GameController.Instance.LevelSelected(5);
		WaitAlive();
		// The boss's intro dialog is closed first, so the 30 s timer below is watched without it.
		CloseDialogs();
		Run(10);
		// 30 s less the 10 s elapsed reads "20s".
		Assert.Equal("20s", Text("UI/Bottom/Level Progress"));
		Run(20.1f);
		// After 30.1 s the boss is failed and play returns to level 4.
		Assert.Equal(4, State.CurrentLevel);
		Assert.Contains(Constants.TEXT_OUT_OF_TIME, Notices());
		Assert.False(MenuController.Instance.AutoAdvanceMode);
		// The default of 1 is passed, so a 0 shows the off state was written to PlayerPrefs.
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1));
		Assert.True(Commands.Find("UI/Top/Power Pack/Auto Advance Button/Paused Icon").activeSelf);
		Assert.Equal("CHOMPY'S TOUGHER THAN HE LOOKS!", Text("UI/Notifications/Dialog(Clone)/Text"));
		CloseDialogs();

		Do("click UI/Level Select/select 5 level");
		// A second failure again sends play back to level 4 but shows no dialog, so the failure
		// dialog appears once.
		Run(31);
		Assert.Equal(4, State.CurrentLevel);
		Assert.Null(Commands.Find("UI/Notifications/Dialog(Clone)"));
	}

	[Fact]
	public void ABeatenBossSpeaksThenJoinsAsAHero()
	{
		StartAndSkipIntro();
		Kill();
		// Level 1's boss shows the first hero's defeated dialog and counts as both a cleared level
		// and a boss kill.
		Assert.Equal(State.Heroes[0].DefeatedDialog[0], Text("UI/Notifications/Dialog(Clone)/Text"));
		Assert.Equal(1, State.HighestClearedLevel);
		Assert.Equal(1, State.BossesKilled);
		CloseDialogs();
		// The hero becomes unlocked only after the dialog has closed and a few seconds have
		// passed.
		Run(5);
		Assert.True(State.Heroes[0].Unlocked);
		Do("click UI/Heroes/Grid/000001" + State.Heroes[0].HeroName + "/Action Button");
		Assert.True(State.Heroes[0].Hired);
		WaitAlive();
		// Level 2 joins the bar once level 1 is cleared.
		Assert.Equal(new[] { "1", "2" }, BarLevels());
	}

	[Fact]
	public void ABossRespawnedAfterItsDefeatDialogLosesHPToHeroesAndCountsDown()
	{
		StartAndSkipIntro();
		State.HighestClearedLevel = 4;
		GameController.Instance.LevelSelected(5);
		WaitAlive();
		CloseDialogs();
		// The level-5 boss is beaten and its defeat dialog closed before the hire below.
		Kill();
		CloseDialogs();
		// Gold equal to exactly the hire cost is enough to hire.
		State.CurrentGold = State.Heroes[1].HeroCost;
		Do("click UI/Heroes/Grid/000005" + State.Heroes[1].HeroName + "/Action Button");
		CloseDialogs();
		WaitAlive();
		// Auto-advance is off and the level stays 5, so the monster that comes alive is the
		// respawned boss.
		Assert.False(MenuController.Instance.AutoAdvanceMode);
		Assert.Equal(5, State.CurrentLevel);
		double hp = MonsterController.Instance.CurrentHP;
		string timer = Text("UI/Bottom/Level Progress");
		Run(2);
		// Over 2 s the hired hero takes 2 × DPS off the boss, checked to 3 decimals, while the
		// timer label keeps changing.
		Assert.Equal(hp - 2 * State.Heroes[1].DPS, MonsterController.Instance.CurrentHP, 3);
		Assert.NotEqual(timer, Text("UI/Bottom/Level Progress"));
	}

	// --- helpers ---

	static void RunTo(float time)
	{
		// Steps fixed 1/30 s frames, so Time.time can pass the target by up to one frame; this is
		// why the targets sit half a second either side of the save times.
		while (Time.time < time)
		{
			Driver.Frame(1f / 30f);
		}
	}

	static void WaitAlive()
	{
		// At most 300 frames, i.e. 10 s of game time; if the monster is still not alive after
		// that, the assert below fails the test.
		for (int i = 0; i < 300 && MonsterController.Instance.CurrentMonsterState != MonsterState.ALIVE; i++)
		{
			Driver.Frame(1f / 30f);
		}
		Assert.Equal(MonsterState.ALIVE, MonsterController.Instance.CurrentMonsterState);
	}

	/// Leaves the monster one hit point and taps it.
	static void Kill()
	{
		WaitAlive();
		// With 1 HP left, any tap that does damage kills, whatever the tap damage is.
		MonsterController.Instance.CurrentHP = 1;
		Do("click UI/Tap Area");
		// The monster has left ALIVE right after the tap, so the kill happens within the click
		// itself.
		Assert.NotEqual(MonsterState.ALIVE, MonsterController.Instance.CurrentMonsterState);
	}

	static void CloseDialogs()
	{
		// Loops for as long as a dialog button can be found, so dialogs that follow one another
		// are closed in turn.
		for (GameObject button; (button = Commands.Find(DialogButton)) != null;)
		{
			// A disabled collider means the button does not take clicks yet, so the loop only
			// waits for it.
			if (button.GetComponent<Collider>().enabled)
			{
				Do("click " + DialogButton);
			}
			// 0.4 s lets the clicked dialog close or the next one arrive before the path is looked
			// up again.
			Run(0.4f);
		}
	}

	static JObject Saved(string key)
	{
		string saved = PlayerPrefs.GetString(key, "");
		// Saves are base64 of UTF-8 JSON, and the tests cast their numbers to double.
		return saved == "" ? null : JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(saved)));
	}

	static void SetPower(PowerType type, int level)
	{
		// Sets the level on every power of the type across all guardians, with no purchase and no
		// token cost.
		foreach (GuardianDetails guardian in State.Guardians)
		{
			foreach (PowerDetails power in guardian.Powers)
			{
				if (power.PowerType == type)
				{
					power.PowerLevel = level;
				}
			}
		}
	}

	static List<CoinAnimator> Coins(string name)
	{
		// Matches on the clone name, so coins, infinity tokens and gems, which all carry a
		// CoinAnimator, can be told apart.
		return UnityEngine.Object.FindObjectsOfType<CoinAnimator>().Where(c => c.name == name).ToList();
	}

	static List<string> Notices()
	{
		// Texts of every notification label currently in the scene, in no set order, so the
		// callers only test membership.
		return UnityEngine.Object.FindObjectsOfType<NotificationLabelController>().Select(n => n.Label.text).ToList();
	}

	static string[] BarLevels()
	{
		// Only active buttons count, in the order of ButtonControllers, so the result is the
		// visible bar from left to right.
		return LevelSelectController.Instance.ButtonControllers.Where(b => b.gameObject.activeSelf).Select(b => b.LevelLabel.text).ToArray();
	}

	static string[] Kids(string path)
	{
		// Enumerating a Transform yields its direct children, so only the names one level down are
		// returned.
		return Commands.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	static AchievementDetails Achievement(string name)
	{
		// First throws when no achievement has the name, failing the test.
		return AchievementsController.Instance.Achievements.First(a => a.AchievementName == name);
	}
}
