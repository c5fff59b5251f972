// Jobs 13-17 (menu and settings, cloud saves, promo codes, shop, dialogs and notices) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the running game through text commands sent with Do (click, slide, type, submit, key,
/// show) and then checks scene objects, controller singletons, State, PlayerPrefs and files under
/// Folder. Each test starts the game itself and opens the menu, settings, social or shop tab. Cloud
/// saves and promo codes are read and written as JSON files under Folder's cloud directory, so a
/// test can write a code before starting or edit a save between two runs. The helpers at the end
/// cover the repeated steps: opening a tab, filling in the registration and login forms, redeeming
/// a code, and waiting for and closing the generic dialog. Until runs frames so the cloud's worker
/// threads can finish before anything is checked.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Window and Settings end with a slash so child names can be appended directly; Promo names
	/// the input itself, so commands add a space before the typed text.
	/// </summary>
	const string Window = "UI/Menu/Window/";
	const string Settings = Window + "Settings Tab/";
	const string Grid = Window + "Shop Tab/Items/Grid/";
	const string Promo = Window + "Social Tab/Promo Code";
	/// <summary>
	/// The "(Clone)" objects exist only while shown, so a null Commands.Find result means the
	/// dialog is gone.
	/// </summary>
	const string Dialog = "UI/Menu/Generic Dialog(Clone)/";
	const string HeroDialog = "UI/Notifications/Dialog(Clone)/";
	const string Registration = "UI/Menu/Registration Window(Clone)/";
	const string Login = "UI/Menu/Login Window(Clone)/";

	[Fact]
	public void MenuShowsStatsAndItsSettingsTakeEffectAndLast()
	{
		StartAndSkipIntro();
		// One tap here is the only tap, so the Info tab reports exactly one.
		Do("click UI/Tap Area");
		Do("click UI/Top/Menu Button");
		Assert.True(Active(Window + "Shop Tab"));
		Do("click " + Window + "Info Button");
		Assert.False(Active(Window + "Shop Tab"));
		Assert.Contains("TAPS TAPPED: 1 |", Do("show " + Window + "Info Tab"));

		Do("click " + Window + "Settings Button");
		// Each slider applies its value to SoundController at once and stores it in PlayerPrefs;
		// the stored float is compared to 4 decimal places.
		Do("slide " + Settings + "SFX Volume 0.2");
		Do("slide " + Settings + "Music Volume 0.8");
		Assert.Equal(0.2f, SoundController.Instance.SFXVolume);
		Assert.Equal(0.8f, SoundController.Instance.MusicVolume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat(Constants.USER_PREF_SFX_VOLUME), 4);
		Assert.Equal("QUALITY: GOOD", Text(Settings + "Quality"));
		// Quality starts at GOOD. One step up reaches GREAT, the top, which hides the Up button.
		// Four steps down from GREAT reach LOW FPS, the bottom, which hides Down and caps the
		// frame rate at 10.
		Do("click " + Settings + "Quality Up Button");
		Assert.Equal("QUALITY: GREAT", Text(Settings + "Quality"));
		Assert.False(Active(Settings + "Quality Up Button"));
		for (int i = 0; i < 4; i++)
		{
			Do("click " + Settings + "Quality Down Button");
		}
		Assert.Equal("QUALITY: LOW FPS", Text(Settings + "Quality"));
		Assert.False(Active(Settings + "Quality Down Button"));
		Assert.Equal(10, Application.targetFrameRate);
		Do("click " + Settings + "Quality Up Button");
		// Leaving LOW FPS sets the frame rate back to -1, Unity's platform default. Stepping down
		// again gives quality level 0 with the snow effect off.
		Assert.Equal(-1, Application.targetFrameRate);
		Do("click " + Settings + "Quality Down Button");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.False(MenuController.Instance.SnowEffect.activeSelf);
		// Each toggle turns its feature off and hides its check icon.
		Do("click " + Settings + "Camera Shakes Button");
		Do("click " + Settings + "Coin Labels Button");
		Assert.False(MonsterController.Instance.AllowCameraShakes);
		Assert.False(GameController.Instance.AllowCoinLabels);
		Assert.False(Active(Settings + "Camera Shakes Button/Icon"));
		Assert.False(Active(Settings + "Coin Labels Button/Icon"));

		Do("click " + Window + "Help Button");
		Do("click " + Window + "Help Tab/Update Notes Button");
		Assert.Equal("UPDATED TO V0.6.11!", Text("UI/Notifications/Info Overlay(Clone)/Title"));
		Do("click UI/Notifications/Info Overlay(Clone)/Close Button");

		Do("click " + Window + "Social Button");
		// The social button's page is opened through a window.open call written to the console, so
		// output is captured in a StringWriter. The finally block puts the real console back even
		// if the click throws.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Do("click " + Window + "Social Tab/Reddit Button");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("window.open('http://www.reddit.com/r/", printed.ToString());

		Do("click " + Window + "Close Button");
		Assert.False(Active("UI/Menu/Window"));
		Do("click UI/Top/Menu Button");
		// Escape is handled during a frame, so frames are run before the menu and the menuShowing
		// flag are checked.
		Do("key Escape");
		Run(0.1f);
		Assert.False(Active("UI/Menu/Window"));
		Assert.False(GameController.Instance.menuShowing);

		// After a restart every setting above must have been read back from PlayerPrefs.
		Restart();
		Assert.Equal(0.2f, SoundController.Instance.SFXVolume, 4);
		Assert.Equal(0.8f, SoundController.Instance.MusicVolume, 4);
		Assert.Equal("QUALITY: LOW FPS", Text(Settings + "Quality"));
		Assert.False(MonsterController.Instance.AllowCameraShakes);
		Assert.False(GameController.Instance.AllowCoinLabels);
	}

	[Fact]
	public void CloudSaveRegistersUploadsLoadsOnAnotherDeviceAndLogsOut()
	{
		StartAndSkipIntro();
		OpenTab("Settings");
		Assert.Equal("CLOUD SAVE GAME:", Text(Settings + "Cloud Text"));
		Register("player1", "me@example.com");
		// The username is typed in lower case and shown in upper case. Once logged in, the buttons
		// become DISABLE and LOAD.
		Assert.Equal("REGISTERING ...", Text(Settings + "Cloud Text"));
		Assert.StartsWith("SUCCESS!: ", CloseDialog());
		Assert.Equal("LOGGED IN AS PLAYER1", Text(Settings + "Cloud User"));
		Assert.Equal("DISABLE", Text(Settings + "Cloud Button A/Label"));
		Assert.Equal("LOAD", Text(Settings + "Cloud Button B/Label"));
		Until(() => Text(Settings + "Cloud Text").StartsWith("CLOUD SAVED: "), "the first upload");

		// The check at 31 s waits while the last cloud save is under 600 s old; the one 30 s later uploads.
		State.MonstersKilled = 7;
		// The save is marked as 540 s old, so at the check near 31 s it is about 545 s old, under
		// 600, and CloudSaveTime stays unchanged through 36 s. Set to 610 s old, it is over 600 at
		// the next check, so the upload moves CloudSaveTime to about now. Run(x - Time.time)
		// always runs to game time x, however long the earlier steps took.
		DateTime recent = DateTime.Now.AddSeconds(-540);
		State.CloudSaveTime = recent;
		Run(36f - Time.time);
		Assert.Equal(recent, State.CloudSaveTime);
		State.CloudSaveTime = DateTime.Now.AddSeconds(-610);
		Run(61.5f - Time.time);
		Until(() => State.CloudSaveTime > DateTime.Now.AddSeconds(-60), "the periodic upload");
		// As if an older build had made the save: a hero fewer, an old name and no guardian list.
		List<HeroDetails> heroes = HeroDetailsInitializer.InitializeHeroAndSkillDetails();
		foreach (string file in Directory.GetFiles(Path.Combine(Folder, "cloud", "files")))
		{
			// Each cloud file holds Base64 of UTF-8 JSON of a GameState and is written back in the
			// same encoding.
			GameState old = JsonConvert.DeserializeObject<GameState>(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(file))));
			old.Heroes.RemoveAt(old.Heroes.Count - 1);
			old.Heroes[1].HeroName = "OLD NAME";
			old.Guardians = null;
			File.WriteAllText(file, Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(old))));
		}

		// Another device (a fresh data folder) logs in and gets the save, which has more progress.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Folder, "other device"));
		Unibiller.Reset();	// the closed game's billing listeners go with it, as with a new process
		Driver.Reset();
		Scenes.Register();
		StartAndSkipIntro();
		Assert.Null(ParseUser.CurrentUser);
		OpenTab("Settings");
		LogIn("player1", "secret");
		// The restored save has 7 kills, more progress than the fresh game, so it is loaded, the
		// menu closes, and guardians come back as a list of 4 although the save held none.
		Assert.StartsWith("GAME RESTORED!: ", CloseDialog());
		Assert.Equal(7, State.MonstersKilled);
		Assert.False(Active("UI/Menu/Window"));
		Assert.Equal(heroes.Select(h => h.HeroName), State.Heroes.Select(h => h.HeroName));
		Assert.Equal(4, State.Guardians.Count);

		// A cloud save with less progress than the game is refused.
		State.MonstersKilled = 9;
		OpenTab("Settings");
		Do("click " + Settings + "Cloud Button B");
		Assert.StartsWith("CLOUD SAVE NOT LOADED: ", CloseDialog());
		Assert.Equal(9, State.MonstersKilled);

		// DISABLE logs out, removes the cloud save key from PlayerPrefs, turns cloud saves off and
		// puts back the REGISTER and LOGIN labels.
		Do("click " + Settings + "Cloud Button A");
		Assert.Null(ParseUser.CurrentUser);
		Assert.False(PlayerPrefs.HasKey(Constants.CLOUD_SAVE_GAME_FILENAME));
		Assert.False(DataController.Instance.EnableCloudSaves);
		Assert.Equal("REGISTER", Text(Settings + "Cloud Button A/Label"));
		Assert.Equal("LOGIN", Text(Settings + "Cloud Button B/Label"));
	}

	[Fact]
	public void PromoCodeGrantsTokensAndPowerPackOnlyOnce()
	{
		// The code file exists before the game starts. Typed in lower case, it shows in upper case
		// and matches the upper-case file name.
		string code = WriteCode("FREESTUFF", 100, true);
		StartAndSkipIntro();
		OpenTab("Social");
		Do("type " + Promo + " freestuff");
		Assert.Equal("FREESTUFF", Get<UIInput>(Promo).value);
		Do("submit " + Promo);
		// Submitting clears the field. The dialog lists both grants, and the shop's power pack
		// item (row 0) is removed.
		Assert.Equal("", Get<UIInput>(Promo).value);
		string shown = CloseDialog();
		Assert.StartsWith("WOOHOO!: CODE FOUND, GRANTS: ", shown);
		Assert.Contains("100[-] INFINITY TOKENS", shown);
		Assert.Contains("POWER PACK!", shown);
		Assert.Equal(100, State.ActiveInfinityTokens);
		Assert.True(State.PowerPackPurchased);
		Assert.True(Active("UI/Top/Power Pack"));
		Assert.Null(Commands.Find(Grid + "0 " + Constants.IAP_POWER_PACK));
		// The consumed flag is written by a worker thread, so the test waits for it.
		Until(() => File.ReadAllText(code).Contains("\"consumed\": true"), "the code marked as used");

		// A second redemption is refused and the token count stays at 100.
		Redeem("freestuff");
		Assert.Equal("OOPS!: THIS CODE HAS ALREADY BEEN USED.", CloseDialog());
		Assert.Equal(100, State.ActiveInfinityTokens);
	}

	[Fact]
	public void ShopListsItemsSellsNothingUnpaidAndGrantsRecordedPurchases()
	{
		StartAndSkipIntro();
		Do("click UI/Top/Menu Button");
		// Rows come top to bottom: the power pack, four token packs, then the "IAP Item(Clone)"
		// row, whose button restores purchases.
		Assert.Equal(new[] { "0 " + Constants.IAP_POWER_PACK, "1 " + Constants.IAP_10_TOKENS, "2 " + Constants.IAP_50_TOKENS,
			"3 " + Constants.IAP_150_TOKENS, "4 " + Constants.IAP_500_TOKENS, "IAP Item(Clone)" }, Listed());
		Do("click " + Grid + "2 " + Constants.IAP_50_TOKENS + "/Frame");
		// The show command returns "name: text", so the split at the first ": " keeps only the
		// description.
		Assert.StartsWith("50 INFINITY TOKENS: EACH TOKEN BOOSTS DPS", Do("show " + Window + "Shop Tab/Description").Split(": ", 2)[1]);
		// With no purchase recorded, neither buy button grants anything or opens a dialog, and the
		// menu stays open.
		Do("click " + Grid + "2 " + Constants.IAP_50_TOKENS + "/Buy Button");
		Do("click " + Grid + "IAP Item(Clone)/Buy Button");
		Run(0.1f);
		Assert.Equal(0, State.ActiveInfinityTokens);
		Assert.False(State.PowerPackPurchased);
		Assert.Null(Commands.Find(Dialog + "Title"));
		Assert.True(Active("UI/Menu/Window"));

		// RecordPurchase completes a purchase as the store would. Here 500 tokens are granted and
		// the menu closes, but no hero dialog appears; the power pack then brings its own hero
		// dialog.
		Unibiller.RecordPurchase(Constants.IAP_500_TOKENS);
		Assert.Equal(500, State.ActiveInfinityTokens);
		Assert.False(Active("UI/Menu/Window"));
		Assert.Null(Commands.Find(HeroDialog + "Text"));
		Unibiller.RecordPurchase(Constants.IAP_POWER_PACK);
		Assert.True(State.PowerPackPurchased);
		Assert.True(Active("UI/Top/Power Pack"));
		Assert.Equal("MAGNIFICENT! YOU'VE UNLOCKED THE POWER PACK!", Text(HeroDialog + "Text"));
		// From 500 tokens earned the percentage packs are listed; the power pack is gone once bought.
		Do("click UI/Top/Menu Button");
		Assert.Equal(new[] { "1 " + Constants.IAP_10_TOKENS, "2 " + Constants.IAP_50_TOKENS, "3 " + Constants.IAP_150_TOKENS,
			"4 " + Constants.IAP_500_TOKENS, "5 " + Constants.IAP_5_PERCENT_TOKENS, "6 " + Constants.IAP_20_PERCENT_TOKENS,
			"7 " + Constants.IAP_50_PERCENT_TOKENS, "IAP Item(Clone)" }, Listed());

		// A save without the power pack (as on a new device): restore brings the bought pack back.
		State.PowerPackPurchased = false;
		// With the flag cleared, the restore row's button gives the pack back and closes the menu.
		Do("click " + Grid + "IAP Item(Clone)/Buy Button");
		Assert.Equal("RESTORED IN APP PURCHASE: THE POWER PACK IAP HAS BEEN SUCCESSFULLY RESTORED.", CloseDialog());
		Assert.True(State.PowerPackPurchased);
		Assert.False(Active("UI/Menu/Window"));
	}

	[Fact]
	public void DialogsPageAnswerAndNoticesFade()
	{
		// Start without skipping the intro, so the update overlay and a level notice at full
		// opacity are up.
		Start();
		const string overlay = "UI/Notifications/Info Overlay(Clone)/";
		Assert.Equal("WHAT'S NEW?", Text(overlay + "Subtitle"));
		Assert.Contains("UPDATED SAVE GAME CODE TO FIX MISSING SAVE GAMES", Text(overlay + "Text"));
		UILabel notice = Get<UILabel>("UI/Notifications/Notification(Clone)");
		Assert.EndsWith("\nLEVEL 1", notice.text);
		Assert.Equal(1f, notice.alpha, 3);
		Do("click " + overlay + "Close Button");

		// Every intro page but the last shows a Next icon and the last shows Accept. Passive DPS
		// stays off until the final page is accepted.
		string[] pages = State.Heroes[0].IntroDialog;
		Assert.True(pages.Length > 1);
		for (int i = 0; i < pages.Length; i++)
		{
			Assert.Equal(pages[i], Text(HeroDialog + "Text"));
			Assert.Equal(i < pages.Length - 1 ? "ButtonIcons_Next" : "ButtonIcons_Accept", Get<UISprite>(HeroDialog + "Button/Icon").spriteName);
			Assert.False(GameController.Instance.AllowPassiveDPS);
			Do("click " + HeroDialog + "Button");
		}
		Assert.True(GameController.Instance.AllowPassiveDPS);
		// Two seconds are enough for the hero dialog, the faded notice and the overlay all to be
		// gone.
		Run(2f);
		Assert.Null(Commands.Find(HeroDialog + "Text"));
		Assert.Null(Commands.Find("UI/Notifications/Notification(Clone)"));
		Assert.Null(Commands.Find(overlay + "Title"));

		string answer = null;
		// The arguments are title, text, accept label, decline label, accept action, decline
		// action and parent. Declining runs only the decline action and removes the dialog.
		NotificationController.Instance.SpawnGenericDialog("SURE?", "REALLY?", "YES", "NO", () => answer = "yes", () => answer = "no", MenuController.Instance.MenuUI);
		Assert.Equal("NO", Text(Dialog + "Decline Button/Label"));
		Do("click " + Dialog + "Decline Button");
		Run(0.1f);
		Assert.Equal("no", answer);
		Assert.Null(Commands.Find(Dialog + "Title"));
		// With a null decline label and action the decline button is hidden, so only accepting is
		// possible.
		NotificationController.Instance.SpawnGenericDialog("SURE?", "REALLY?", "YES", null, () => answer = "yes", null, MenuController.Instance.MenuUI);
		Assert.False(Active(Dialog + "Decline Button"));
		Assert.Equal("SURE?: REALLY?", CloseDialog());
		Assert.Equal("yes", answer);
	}

	[Fact]
	public void CloudFormsNeedEveryFieldAndAValidEmail()
	{
		StartAndSkipIntro();
		OpenTab("Settings");
		Do("click " + Settings + "Cloud Button A");
		Run(0.1f);
		Do("type " + Registration + "Email me@example.com");
		// Register stays hidden until username, password and email are all filled in.
		Assert.False(Active(Registration + "Register Button"));
		Do("type " + Registration + "Username player1");
		Assert.False(Active(Registration + "Register Button"));
		Do("type " + Registration + "Password secret");
		Assert.True(Active(Registration + "Register Button"));
		Assert.Equal("secret", Get<UIInput>(Registration + "Password").value);
		// Each of these emails, including the empty one, hides the button again.
		foreach (string email in new[] { "", "me@example", "me.@example.com", "me@@example.com", "me example@x.com" })
		{
			Do("type " + Registration + "Email " + email);
			Assert.False(Active(Registration + "Register Button"), email);
		}
		Do("type " + Registration + "Email me@example.com");
		// Typing no text empties the field, which again hides the button.
		Do("type " + Registration + "Password");
		Assert.False(Active(Registration + "Register Button"));
		Do("click " + Registration + "Close Button");
		Run(0.1f);
		Assert.Null(Commands.Find(Registration + "Username"));

		Do("click " + Settings + "Cloud Button B");
		Run(0.1f);
		Do("type " + Login + "Password secret");
		Assert.False(Active(Login + "Login Button"));
		Do("type " + Login + "Username player1");
		Assert.True(Active(Login + "Login Button"));
		// The login form upper-cases the username and keeps the password as typed.
		Assert.Equal("PLAYER1", Get<UIInput>(Login + "Username").value);
		Assert.Equal("secret", Get<UIInput>(Login + "Password").value);
		Do("type " + Login + "Password");
		Assert.False(Active(Login + "Login Button"));
	}

	[Fact]
	public void CloudAndPromoErrorsShowTheirDialogs()
	{
		// The account is created directly through the Parse SDK to take the name, then logged out
		// so the game starts with no current user.
		ParseUser taken = new ParseUser { Username = "TAKEN", Password = "SECRET", Email = "TAKEN@EXAMPLE.COM" };
		taken.SignUpAsync().Wait();
		ParseUser.LogOut();
		WriteCode("PACKONLY", 0, true);
		StartAndSkipIntro();
		OpenTab("Settings");

		Register("taken", "other@example.com");
		// A failed registration leaves the player logged out and the cloud text and buttons as
		// before.
		Assert.StartsWith("REGISTRATION ERROR: USERNAME OR EMAIL ALREADY IN USE.", CloseDialog());
		Assert.Null(ParseUser.CurrentUser);
		Assert.Equal("CLOUD SAVE GAME:", Text(Settings + "Cloud Text"));
		Assert.True(Active(Settings + "Cloud Button A"));

		LogIn("taken", "wrong");
		Assert.Equal("LOGIN ERROR: INVALID USERNAME OR PASSWORD, PLEASE TRY AGAIN", CloseDialog());
		Assert.Null(ParseUser.CurrentUser);
		Assert.True(Active(Settings + "Cloud Button B"));

		Redeem("nosuch");
		Assert.Equal("CODE ERROR: COULDN'T FIND CODE \"NOSUCH\". PLEASE CHECK YOUR INTERNET CONNECTION.", CloseDialog());
		// A code's power pack is not granted again to a player who has it.
		State.PowerPackPurchased = true;
		// PACKONLY grants 0 tokens and a pack the player already has, so the dialog lists no
		// grants, yet the code is still marked consumed.
		Redeem("packonly");
		Assert.Equal("WOOHOO!: CODE FOUND, GRANTS: ", CloseDialog());
		Until(() => File.ReadAllText(Path.Combine(Folder, "cloud", "PromoCode", "PACKONLY.json")).Contains("\"consumed\": true"), "the code marked as used");
	}

	[Fact]
	public void PurchasedTokensThankReturningPlayersAndPercentPacksRoundUp()
	{
		StartAndSkipIntro();
		// With 10 tokens already earned, buying 10 gives 10 active tokens and 20 earned. The
		// thanks dialog has two pages, each closed with its button.
		State.InactiveInfinityTokens = 10;
		State.TotalInfinityTokensEarned = 10;
		Unibiller.RecordPurchase(Constants.IAP_10_TOKENS);
		Assert.Equal(10, State.ActiveInfinityTokens);
		Assert.Equal(20, State.TotalInfinityTokensEarned);
		Do("click " + HeroDialog + "Button");
		Assert.Equal("ENJOY YOUR POCKETFUL OF INFINITY TOKENS !", Text(HeroDialog + "Text"));
		Do("click " + HeroDialog + "Button");
		Run(0.5f);

		// The 5% pack adds 26 tokens, which matches 5% of 510 (25.5) rounded up, so the count goes
		// from 10 to 36.
		State.TotalInfinityTokensEarned = 510;
		Unibiller.RecordPurchase(Constants.IAP_5_PERCENT_TOKENS);
		Assert.Equal(36, State.ActiveInfinityTokens);
		Assert.Contains("26 INFINITY TOKENS[-] ADDED.", Text(HeroDialog + "Text"));
	}

	static bool Active(string path)
	{
		// activeInHierarchy makes an active child under a hidden parent count as hidden; a missing
		// object is also false.
		GameObject found = Commands.Find(path);
		return found != null && found.activeInHierarchy;
	}

	/// Runs frames until done holds; fails after the given game seconds, but gives the cloud's worker threads (slow
	/// on a busy machine) at least 10 s of wall-clock time.
	static void Until(Func<bool> done, string what, float seconds = 5f)
	{
		DateTime wall = DateTime.Now.AddSeconds(10);
		// Frames go on while either budget lasts: seconds * 30 frames of 1/30 s (150 for the
		// default 5 s) or 10 s of wall-clock time. Failing therefore needs both to be spent.
		for (int i = 0; !done() && (i < seconds * 30 || DateTime.Now < wall); i++)
		{
			Driver.Frame(1f / 30f);
			// The short sleep gives the worker threads time between frames.
			Thread.Sleep(1);
		}
		Assert.True(done(), "timed out waiting for " + what);
	}

	/// Waits for a generic dialog, closes it with its accept button and returns "TITLE: TEXT".
	static string CloseDialog()
	{
		Until(() => Commands.Find(Dialog + "Title") != null, "a dialog");
		// The text is read before accepting, because the dialog is removed afterwards; the frames
		// that follow let that happen.
		string shown = Text(Dialog + "Title") + ": " + Text(Dialog + "Text");
		Do("click " + Dialog + "Accept Button");
		Run(0.1f);
		return shown;
	}

	static void OpenTab(string tab)
	{
		// An open menu is reused; the Menu button is clicked only when the window is hidden.
		if (!Active("UI/Menu/Window"))
		{
			Do("click UI/Top/Menu Button");
		}
		Do("click " + Window + tab + " Button");
	}

	static void Register(string name, string email)
	{
		Do("click " + Settings + "Cloud Button A");
		Run(0.1f);
		// The password is always "secret", which LogIn calls elsewhere are expected to match.
		Do("type " + Registration + "Username " + name);
		Do("type " + Registration + "Password secret");
		Do("type " + Registration + "Email " + email);
		Do("click " + Registration + "Register Button");
	}

	static void LogIn(string name, string password)
	{
		Do("click " + Settings + "Cloud Button B");
		Run(0.1f);
		Do("type " + Login + "Username " + name);
		Do("type " + Login + "Password " + password);
		Do("click " + Login + "Login Button");
	}

	static void Redeem(string code)
	{
		OpenTab("Social");
		// Promo has no trailing slash, hence the space before the code.
		Do("type " + Promo + " " + code);
		Do("submit " + Promo);
	}

	/// A promo code as added on the service's dashboard; returns its file.
	string WriteCode(string code, int tokens, bool powerPack)
	{
		// The file name is the code as passed, so codes are written in upper case to match what
		// the game looks up.
		string file = Path.Combine(Folder, "cloud", "PromoCode", code + ".json");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// The code always starts unconsumed; redeeming it rewrites consumed as true.
		File.WriteAllText(file, "{ \"codeID\": \"" + code + "\", \"infinityTokens\": " + tokens + ", \"powerPack\": " + (powerPack ? "true" : "false") + ", \"consumed\": false }");
		return file;
	}

	/// The shop's items, top to bottom.
	static string[] Listed()
	{
		List<Transform> items = new List<Transform>();
		foreach (Transform item in MenuController.Instance.IAPGrid.transform)
		{
			items.Add(item);
		}
		// Children are sorted by local y, highest first, so the order follows the screen rather
		// than sibling order.
		return items.OrderByDescending(t => t.localPosition.y).Select(t => t.name).ToArray();
	}
}
