// The rules the play jobs rest on: monster HP and gold, token and gem drops, the level select bar's ranges
// and area names, and the serializer's fallbacks. The game runs so the rules see its state.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the game's rules directly: the Util formulas for monster HP, gold, token and gem drops,
/// the level select bar's ranges, area names and scenery, and Serializer.Load's fallbacks. Each
/// test runs Start first, so the rules read a live State and its guardian powers. SetPower changes
/// a power's level on every guardian, and SeedFirstValue fixes Unity's random sequence so a drop
/// roll lands on a chosen side. The tests then change State fields one at a time and compare
/// results against worked values.
/// </summary>
public class PlayRuleTests : GameTest
{
	[Fact]
	public void MonsterHPAndGoldGrowByLevelWithBossChestPowerAndIdleMultipliers()
	{
		Start();
		Assert.Equal(100, Util.HPForMonsterAtLevel(1, true));
		Assert.Equal(18, Util.HPForMonsterAtLevel(2, true));
		Assert.Equal(29, Util.HPForMonsterAtLevel(3, true));
		Assert.Equal(836, Util.HPForMonsterAtLevel(5, true));
		// The 109 to 111 ratio is 1.7 × 1.15 and the 111 to 112 ratio is 1.15, so growth is 1.15
		// per level with one extra 1.7 step in between.
		Assert.Equal(1.7 * 1.15, Util.HPForMonsterAtLevel(111, true) / Util.HPForMonsterAtLevel(109, true), 6);
		Assert.Equal(1.15, Util.HPForMonsterAtLevel(112, true) / Util.HPForMonsterAtLevel(111, true), 6);
		SetPower(PowerType.DECREASE_BOSS_HEALTH, 10);
		// With the flag true, DECREASE_BOSS_HEALTH at level 10 lowers the level 5 value from 836
		// to 669; with the flag false it stays 836, and level 2 stays 18.
		Assert.Equal(669, Util.HPForMonsterAtLevel(5, true));
		Assert.Equal(836, Util.HPForMonsterAtLevel(5, false));
		Assert.Equal(18, Util.HPForMonsterAtLevel(2, true));

		// Each result is an amount and a coin type. INCREASE_GOLD_DROPPED at 4 lifts 791 to 949
		// only when the third argument is true. TEN_X_GOLD_CHANCE at 400 gives 7906 as a platinum
		// coin. IDLE_GOLD while idle gives 989.
		Assert.Equal(new double[] { 10, 0 }, Util.GoldForMonsterAtLevel(1, true, true));
		Assert.Equal(new double[] { 2, 0 }, Util.GoldForMonsterAtLevel(2, false, true));
		Assert.Equal(new double[] { 12, 0 }, Util.GoldForMonsterAtLevel(2, true, true));
		Assert.Equal(new double[] { 791, 0 }, Util.GoldForMonsterAtLevel(10, false, true));
		SetPower(PowerType.INCREASE_GOLD_DROPPED, 4);
		Assert.Equal(new double[] { 949, 0 }, Util.GoldForMonsterAtLevel(10, false, true));
		Assert.Equal(new double[] { 791, 0 }, Util.GoldForMonsterAtLevel(10, false, false));
		SetPower(PowerType.INCREASE_GOLD_DROPPED, 0);
		SetPower(PowerType.TEN_X_GOLD_CHANCE, 400);
		Assert.Equal(new double[] { 7906, (int)CoinType.PLATINUM_COIN }, Util.GoldForMonsterAtLevel(10, false, true));
		SetPower(PowerType.TEN_X_GOLD_CHANCE, 0);
		SetPower(PowerType.IDLE_GOLD, 1);
		GameController.Instance.Idle = true;
		Assert.Equal(new double[] { 989, 0 }, Util.GoldForMonsterAtLevel(10, false, true));
	}

	[Fact]
	public void TokensDropFromBossesFromLevelThirtyMoreLikelyAfterMissesAndGemsFromLevelHundredFive()
	{
		Start();
		GameState state = State;
		state.HighestClearedLevel = 29;
		// With 29 cleared, only level 30, the next one, can drop a token.
		Assert.Equal(0, Util.InfinityTokensForLevel(31));
		Assert.Equal(1, Util.InfinityTokensForLevel(30));
		// A boss below level 30 drops no token, and a lucky roll there keeps the misses counted.
		state.HighestClearedLevel = 4;
		state.BossesClearedWithoutInfinityTokenDrop = 1;
		SeedFirstValue(v => v < 0.45f);
		Assert.Equal(0, Util.InfinityTokensForLevel(5));
		Assert.Equal(1, state.BossesClearedWithoutInfinityTokenDrop);
		// A level already cleared (80 of 80) drops nothing.
		state.HighestClearedLevel = 80;
		Assert.Equal(0, Util.InfinityTokensForLevel(80));
		state.HighestClearedLevel = 79;
		state.BossesClearedWithoutInfinityTokenDrop = 1;
		// A miss at 80 counts up from 1 to 2. A roll under 0.65 then drops 3 and resets the count
		// to 0. With 4 misses and the power at 10 it drops 4.
		SeedFirstValue(v => v >= 0.45f);
		Assert.Equal(0, Util.InfinityTokensForLevel(80));
		Assert.Equal(2, state.BossesClearedWithoutInfinityTokenDrop);
		SeedFirstValue(v => v < 0.65f);
		Assert.Equal(3, Util.InfinityTokensForLevel(80));
		Assert.Equal(0, state.BossesClearedWithoutInfinityTokenDrop);
		state.BossesClearedWithoutInfinityTokenDrop = 4;
		SetPower(PowerType.INCREASE_INFINITY_TOKENS_DROPPED, 10);
		Assert.Equal(4, Util.InfinityTokensForLevel(80));

		state.HighestClearedLevel = 104;
		state.CurrentLevel = 105;
		// The first new clear at 105 gives 1 gem. With one gem found and the power at 100, 405
		// gives 8. Level 404, level 100 and an already cleared 405 give none.
		Assert.Equal(1, Util.InfinityGemsForLevel(105));
		state.TotalGemsFound = 1;
		SetPower(PowerType.INCREASE_INFINITY_GEM_CHANCE, 100);
		state.HighestClearedLevel = 404;
		state.CurrentLevel = 405;
		Assert.Equal(8, Util.InfinityGemsForLevel(405));
		state.CurrentLevel = 404;
		Assert.Equal(0, Util.InfinityGemsForLevel(404));
		state.CurrentLevel = 100;
		state.HighestClearedLevel = 99;
		Assert.Equal(0, Util.InfinityGemsForLevel(100));
		state.CurrentLevel = 405;
		state.HighestClearedLevel = 405;
		Assert.Equal(0, Util.InfinityGemsForLevel(405));
	}

	[Fact]
	public void LevelSelectShowsOnlyReachableLevelsAndAreasAreNamedAndDressedEveryTenLevels()
	{
		Start();
		LevelSelectController bar = LevelSelectController.Instance;
		State.HighestClearedLevel = 5;
		State.CurrentLevel = 4;
		// With 5 cleared, 0 and 7 are refused. Showing 5 lists 3 to 6; level 6 (index 3) pulses,
		// and the arrow marks index 1, current level 4.
		Assert.False(bar.InitWithLevelToShowAndHighestLevelCleared(0));
		Assert.False(bar.InitWithLevelToShowAndHighestLevelCleared(7));
		Assert.True(bar.InitWithLevelToShowAndHighestLevelCleared(5));
		Assert.Equal(new[] { "3", "4", "5", "6" }, Shown(bar));
		Assert.Equal("select 6 level", bar.ButtonControllers[3].name);
		Assert.True(bar.ButtonControllers[3].ButtonTweenScale.enabled);
		Assert.False(bar.ButtonControllers[2].ButtonTweenScale.enabled);
		Assert.True(bar.ButtonControllers[1].SelectionArrow.gameObject.activeSelf);
		Assert.True(bar.LeftLevelSelectButton.gameObject.activeSelf);
		Assert.True(bar.RightLevelSelectButton.gameObject.activeSelf);
		// At 6, the furthest reachable level, the right arrow hides; at 1 the left arrow hides.
		Assert.True(bar.InitWithLevelToShowAndHighestLevelCleared(6));
		Assert.Equal(new[] { "4", "5", "6" }, Shown(bar));
		Assert.False(bar.RightLevelSelectButton.gameObject.activeSelf);
		Assert.True(bar.InitWithLevelToShowAndHighestLevelCleared(1));
		Assert.Equal(new[] { "1", "2", "3" }, Shown(bar));
		Assert.False(bar.LeftLevelSelectButton.gameObject.activeSelf);
		Assert.Same(Scenes.GoldFont, bar.ButtonControllers[2].LevelLabel.bitmapFont);
		Assert.Same(Scenes.NormalFont, bar.ButtonControllers[3].LevelLabel.bitmapFont);

		string[] names = { "VILLAGE", "THE GLADE", "SKY DOJO", "SKY PALACE", "DUNGEON", "THE CRYPT", "COURTYARD", "THE RUINS", "CLOUD TEMPLE", "CLOUD TOWER" };
		string[] sceneries = { "village", "glade", "pit", "dojo", "dungeon", "crypt", "courtyard", "templeCombined", "cloudDungeon", "cloudTower" };
		for (int area = 0; area < 10; area++)
		{
			// Area n covers levels n*10 to n*10+9, with area 0 starting at 1, and names repeat 100
			// levels on; for example, 30, 39 and 130 are all SKY PALACE.
			int first = Math.Max(1, area * 10), last = area * 10 + 9;
			Assert.Equal(names[area], bar.NameForLevel(first));
			Assert.Equal(names[area], bar.NameForLevel(Math.Min(last, 100)));
			Assert.Equal(names[area], bar.NameForLevel(first + 100));
			State.CurrentLevel = last;
			// LoadScenery runs as a coroutine, so frames are run before World/Scenery is checked
			// for exactly the area's one child.
			bar.StartCoroutine(bar.LoadScenery(0));
			Run(0.1f);
			Assert.Equal(new[] { sceneries[area] }, Commands.Find("World/Scenery").transform.Cast<Transform>().Select(t => t.name).ToArray());
		}
		Assert.Equal("INFINITY", bar.NameForLevel(Constants.INFINITY_LEVEL));
	}

	[Fact]
	public void TheSerializerFallsBackFromJsonToTheOldFormatAndGivesNullForBrokenSaves()
	{
		Start();
		// A missing key, an empty string, text that is not Base64 and truncated JSON all give
		// null.
		Assert.Null(Serializer.Load("no such save"));
		PlayerPrefs.SetString("empty", "");
		Assert.Null(Serializer.Load("empty"));
		PlayerPrefs.SetString("not base64", "%%%");
		Assert.Null(Serializer.Load("not base64"));
		PlayerPrefs.SetString("not json", Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"CurrentLevel\":")));
		Assert.Null(Serializer.Load("not json"));

		GameState saved = new GameState { CurrentLevel = 42, CurrentGold = 12345 };
		string json = JsonConvert.SerializeObject(saved);
		// Bytes holding Base64 JSON and a BinaryFormatter stream of a GameState are both read.
		GameState cloud = Serializer.Load(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(json))));
		Assert.Equal(42, cloud.CurrentLevel);
		Assert.Equal(12345, cloud.CurrentGold);
		MemoryStream ms = new MemoryStream();
#pragma warning disable SYSLIB0011
		new BinaryFormatter().Serialize(ms, saved);
#pragma warning restore SYSLIB0011
		Assert.Equal(42, Serializer.Load(ms.ToArray()).CurrentLevel);

		// The private static flag is cleared so this test's first failure opens the sync error
		// dialog.
		typeof(Serializer).GetField("spawnedSyncError", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// A cloud save of any other type is not read back: the player hears it couldn't be read.
		ms = new MemoryStream();
#pragma warning disable SYSLIB0011
		new BinaryFormatter().Serialize(ms, new System.Collections.Generic.List<int> { 42 });
#pragma warning restore SYSLIB0011
		// Only one CLOUD SYNC ERROR dialog appears, although three loads fail.
		Assert.Null(Serializer.Load(ms.ToArray()));
		Run(0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GenericDialogController>().Where(d => d.TitleLabel.text == "CLOUD SYNC ERROR"));
		Assert.Null(Serializer.Load(Encoding.UTF8.GetBytes("garbage")));
		Assert.Null(Serializer.Load(Encoding.UTF8.GetBytes("more garbage")));
		Run(0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GenericDialogController>().Where(d => d.TitleLabel.text == "CLOUD SYNC ERROR"));
	}

	static void SetPower(PowerType type, int level)
	{
		// Every power of the given type on every guardian gets the level.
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

	/// Seeds the engine's random numbers so that the next value meets the wish.
	static void SeedFirstValue(Func<float, bool> wish)
	{
		// Seeds are tried from 0 up until the first value passes. Reading that value advances the
		// sequence, so the passing seed is set again and the next read repeats it.
		int seed = 0;
		for (; ; seed++)
		{
			UnityEngine.Random.seed = seed;
			if (wish(UnityEngine.Random.value))
			{
				break;
			}
		}
		UnityEngine.Random.seed = seed;
	}

	static string[] Shown(LevelSelectController bar)
	{
		// Hidden buttons are skipped, so only the levels in range are listed, left to right.
		return bar.ButtonControllers.Where(b => b.gameObject.activeSelf).Select(b => b.LevelLabel.text).ToArray();
	}
}
