// The host's scenes: scene 0 (loading) and scene 1 (the game), the prefabs and the Resources paths, built and
// wired as the engine's scene files would leave them. No game rule lives here. Use: Driver.Reset(); Scenes.Register();
// Driver.LoadScene(0); then Driver.Frame(...). Sizes are in UI pixels; the UI root makes the screen span +-1 in height.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the two scenes and all the prefabs the game scripts expect, entirely in code, and
/// registers each scene builder with Driver under its scene index. Register must run first:
/// MakePrefabs fills the static prefab and font fields, and BuildGame copies those fields into
/// controllers while it builds, so building before Register would hand the controllers nulls. Each
/// builder creates objects through the small helpers at the bottom and assigns the results straight
/// into the controllers' public fields. That assignment is the only wiring between the scene's
/// parts. Prefabs the scripts load by path are also handed to Driver.RegisterResource under those
/// exact paths.
/// </summary>
public static class Scenes
{
	// Prefabs (kept out of the scene).
	public static GameObject NotificationLabel, HeroDialog, AchievementBanner, InfoOverlay, HeroRow, SkillButton, PowerRow,
		AchievementButton, IAPItem, Coin, InfinityToken, InfinityGem, HitLabel, HitEffect, CriticalHitEffect, SmokePuff,
		GenericDialog, RegistrationWindow, LoginWindow;
	/// <summary>
	/// Both fonts are bare UIFont components made in MakePrefabs. They are shared by reference with
	/// every level button controller, the level select controller and the monster controller, and
	/// stay null until Register runs.
	/// </summary>
	public static UIFont GoldFont, NormalFont;

	// The scenery names LevelSelectController loads.
	static readonly string[] Sceneries = { "village", "glade", "pit", "dojo", "dungeon", "crypt", "courtyard", "templeCombined", "cloudDungeon", "cloudTower", "infinity" };

	/// <summary>
	/// MakePrefabs runs before the builders are registered, because BuildGame reads the static
	/// prefab fields when it runs, not later.
	/// </summary>
	public static void Register()
	{
		MakePrefabs();
		// The builders are passed as delegates under scene indices 0 and 1 and are not called
		// here.
		Driver.RegisterScene(0, BuildLoading);
		Driver.RegisterScene(1, BuildGame);
	}

	/// <summary>
	/// Builds the loading scene: one UI root that carries the LoadingController and its three
	/// widgets.
	/// </summary>
	static void BuildLoading()
	{
		Transform root = UIRoot("Loading");
		LoadingController loading = Add<LoadingController>(root.gameObject);
		// The empty text means Label gives this label its minimum width of 40.
		loading.VersionLabel = Label(root, "Version", 0, -320, "", 28);
		loading.UserMessageLabel = Label(root, "Message", 0, -100, "", 32);
		loading.DownloadButton = LabelButton(root, "Download Button", 0, -200, null, "DOWNLOAD").gameObject;
		// Only the button's GameObject is kept, so showing it means calling SetActive on that
		// object; it starts hidden.
		loading.DownloadButton.SetActive(false);
	}

	/// <summary>
	/// Builds the game scene in stages: the controllers, each on its own root object, then the UI,
	/// cameras, 3D world, sound, menus and notifications. Each part is assigned into the controller
	/// fields that use it, and the prefab references come last.
	/// </summary>
	static void BuildGame()
	{
		// Controllers first, in the order their Start calls need (as a script-order setting would).
		Add<DataController>(Obj(null, "DataController"));
		GameController game = Add<GameController>(Obj(null, "GameController"));
		SoundController sound = Add<SoundController>(Obj(null, "SoundController"));
		Add<Flurry>(Obj(null, "Flurry"));
		NotificationController notes = Add<NotificationController>(Obj(null, "NotificationController"));
		MonsterController monsters = Add<MonsterController>(Obj(null, "MonsterController"));
		HeroController heroes = Add<HeroController>(Obj(null, "HeroController"));
		AchievementsController achievements = Add<AchievementsController>(Obj(null, "AchievementsController"));
		MenuController menu = Add<MenuController>(Obj(null, "MenuController"));
		InfinityController infinity = Add<InfinityController>(Obj(null, "InfinityController"));
		// Obj with a null parent leaves each controller at the scene root with zero position,
		// identity rotation and unit scale.
		LevelSelectController levels = Add<LevelSelectController>(Obj(null, "LevelSelectController"));

		// The UI root's scale is 2/Screen.height. On a 720-high screen, a widget at y 360
		// therefore sits at world height 1.
		Transform ui = UIRoot("UI");
		// This one panel on the root covers every widget below it that has no nearer panel of its
		// own, as NGUI picks the closest parent panel.
		Add<UIPanel>(ui.gameObject);

		// Level select bar: two arrows (held to scroll) around five level buttons.
		Transform bar = Obj(ui, "Level Select", 0, 300).transform;
		levels.LevelSelect = bar.gameObject;
		// The arrows sit 300 pixels to either side of the bar centre, just outside the level
		// buttons, which span -200 to 200.
		levels.LeftLevelSelectButton = Button(bar, "Left Arrow", -300, 0, null, "ArrowLeft", 60, 60);
		// The arrows use Hold's press and release instead of onClick, so the controller hears both
		// the start and the end of a hold. Drag is left unwired.
		Hold(levels.LeftLevelSelectButton.gameObject, levels.OnLeftLevelSelectButtonPressed, levels.OnLeftLevelSelectButtonRelease, null);
		// Button x is -200 + 100 * i, so i from 0 to 4 gives -200, -100, 0, 100 and 200.
		// ButtonControllers receives them in that left-to-right order.
		for (int i = 0; i < 5; i++)
		{
			UIButton b = Button(bar, "Level " + (i + 1), -200 + 100 * i, 0, null, "LevelButton", 80, 80);
			LevelSelectButtonController c = Add<LevelSelectButtonController>(b.gameObject);
			// The click calls the button's own controller, which is then given its button, arrow,
			// label and both fonts.
			EventDelegate.Add(b.onClick, c.Selected);
			c.SelectButton = b;
			c.SelectionArrow = Sprite(b.transform, "Arrow", 0, -50, "SelectionArrow", 30, 20);
			c.LevelLabel = Label(b.transform, "Label", 0, 0, "", 32);
			c.GoldFont = GoldFont;
			c.NormalFont = NormalFont;
			// The scale tween is created disabled, and only its end scale of 1.2 is set here, so
			// nothing scales until a script plays it.
			c.ButtonTweenScale = Tween<TweenScale>(b.gameObject, 0.5f, false);
			c.ButtonTweenScale.to = new Vector3(1.2f, 1.2f, 1f);
			levels.ButtonControllers.Add(c);
		}
		levels.RightLevelSelectButton = Button(bar, "Right Arrow", 300, 0, null, "ArrowRight", 60, 60);
		Hold(levels.RightLevelSelectButton.gameObject, levels.OnRightLevelSelectButtonPressed, levels.OnRightLevelSelectButtonRelease, null);
		levels.GoldenFont = GoldFont;

		Add<ParseController>(Obj(null, "ParseController"));

		// Cameras: the main one (intro move and rotation on its rig, shake on itself) and the guardians' one.
		GameObject rig = Obj(null, "Camera Rig");
		// The intro path runs from (0, 3, -14) through (2, 2, -11) to (0, 1.5, -8). The rig is
		// placed on the first point, so the move starts where the camera already is.
		Vector3[] path = { new Vector3(0f, 3f, -14f), new Vector3(2f, 2f, -11f), new Vector3(0f, 1.5f, -8f) };
		rig.transform.position = path[0];
		IntroCamera intro = Add<IntroCamera>(rig);
		intro.CameraAnimationMovementObject = rig;
		// The rotation tween lasts Constants.INTRO_CAMERA_MOVE_TIME and stays disabled.
		// IntroCamera holds it together with the target rotation of 8 degrees about x.
		intro.cameraRotationTween = Tween<TweenRotation>(rig, Constants.INTRO_CAMERA_MOVE_TIME, false);
		intro.destinationRotation = new Vector3(8f, 0f, 0f);
		iTweenPath introPath = Add<iTweenPath>(rig);
		introPath.pathName = "IntroCameraMovement";
		introPath.nodes.AddRange(path);
		// The camera is a child of the rig. The intro move and rotation on the rig carry it along,
		// while the shake tween changes only the camera's local position under the rig.
		GameObject cam = Obj(rig.transform, "Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks up.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		monsters.CameraTweenPosition = Tween<TweenPosition>(cam, 0.3f, false);
		// The infinity camera sits at the scene root, two units up, tagged "Infinity" and
		// disabled, so at first only the main camera renders.
		GameObject infinityCam = Obj(null, "Infinity Camera", 0, 2);
		infinityCam.tag = "Infinity";
		Add<Camera>(infinityCam).enabled = false;

		// The 3D world: scenery, the fought monster, the inactive holder of the level's monsters, snow.
		Transform world = Obj(null, "World").transform;
		levels.SceneParent = Obj(world, "Scenery").transform;
		monsters.CurrentScene = Obj(world, "Monster").transform;
		// The holder is inactive, so anything parented under it stays inactive. The monster and
		// infinity controllers share this one object.
		GameObject holder = Obj(world, "Monsters For Level");
		holder.SetActive(false);
		monsters.MonstersForLevelHolder = infinity.MonsterForLevelHolder = holder;
		menu.SnowEffect = Obj(world, "Snow");
		Add<ParticleSystem>(menu.SnowEffect);
		// The waypoint holder sits at the scene root, not under World.
		monsters.WayPointHolder = Obj(null, "Way Points").transform;

		// Sound.
		sound.SFXSource = Add<AudioSource>(Obj(sound.transform, "SFX"));
		sound.MusicSource = Add<AudioSource>(Obj(sound.transform, "Music"));
		// Clip makes a bare AudioClip with only its name set; every sound clip below is made the
		// same way.
		sound.MusicSource.clip = Clip<AudioClip>("Music");
		sound.MusicSource.loop = true;
		sound.AchievementGainedClip = Clip<AudioClip>("Achievement Gained");
		sound.GoldPickupClip = Clip<AudioClip>("Gold Pickup");
		sound.InfinityTokenClip = Clip<AudioClip>("Infinity Token");
		sound.HitClip = Clip<AudioClip>("Hit");
		sound.CriticalHitClip = Clip<AudioClip>("Critical Hit");
		sound.LevelUpClip = Clip<AudioClip>("Level Up");
		sound.ToInfinityClip = Clip<AudioClip>("To Infinity");

		// Top bar: counts, the infinity token button, the menu button and the power pack's buttons.
		Transform top = Obj(ui, "Top").transform;
		notes.TopUI = top;
		// GameController and InfinityController both hold this one gold label.
		game.GoldLabel = infinity.GoldLabel = Label(top, "Gold", -120, 330, "", 36);
		game.DPSLabel = Label(top, "DPS", 80, 330, "", 30);
		game.TapDamageLabel = Label(top, "Tap Damage", 240, 330, "", 30);
		// The top bar sits at y 320 to 330. On a 720-high screen, whose top edge is at +360, that
		// places it near the top.
		infinity.InfinityTokenButton = Button(top, "Token Button", 420, 320, infinity.InfinityTokenButtonPressed, "Infinity Token", 60, 60);
		// This scale tween is not kept in any field, so it can only be reached by looking up the
		// component on the token button's object.
		Tween<TweenScale>(infinity.InfinityTokenButton.gameObject, 0.5f, false).to = new Vector3(1.2f, 1.2f, 1f);
		// The count label is a child of the token button, 70 pixels to its right, so it moves with
		// the button.
		game.InfinityTokensLabel = Label(infinity.InfinityTokenButton.transform, "Count", 70, 0, "", 28);
		Button(top, "Menu Button", 590, 320, menu.ShowMenu, "ButtonIcons_Menu", 70, 70);
		Transform pack = Obj(top, "Power Pack").transform;
		menu.PowerPackUIPanel = pack.gameObject;
		// The FF and Paused icons sit on the same spot on this button. Paused starts inactive, so
		// the FF icon is the one visible at first.
		UIButton auto = Button(pack, "Auto Advance Button", 590, 230, menu.ToggleAutoAdvanceMode, "Button", 70, 70);
		menu.FFIcon = Sprite(auto.transform, "FF Icon", 0, 0, "ButtonIcons_FF", 50, 50).gameObject;
		menu.PausedIcon = Sprite(auto.transform, "Paused Icon", 0, 0, "ButtonIcons_Pause", 50, 50).gameObject;
		menu.PausedIcon.SetActive(false);
		// Only the label on the Levels To Buy button is kept, not the button itself.
		menu.LevelsToBuyLabel = Label(Button(pack, "Levels To Buy Button", -590, 300, menu.PowerLevelButtonPressed, "Button", 80, 60).transform, "Label", 0, 0, "", 28);
		menu.BuyAllSkillsButton = LabelButton(pack, "Buy All Skills Button", -420, 300, menu.BuyAllSkillsButtonPressed, "BUY ALL SKILLS").gameObject;
		monsters.TapsPerSecondLabel = Label(top, "Taps Per Second", 150, 250, "", 24);

		// Monster bar (hidden at infinity) and the tap area over the monster.
		Transform bottom = Obj(ui, "Bottom").transform;
		infinity.BottomGameUI = bottom.gameObject;
		monsters.MonsterNameLabel = Label(bottom, "Monster Name", 150, -230, "", 30);
		// The HP bar's UISlider goes on the sprite object itself. The HP text label shares the
		// bar's position.
		monsters.MonsterHPBar = Add<UISlider>(Sprite(bottom, "HP Bar", 150, -275, "HPBar", 400, 30).gameObject);
		monsters.MonsterHPLabel = Label(bottom, "Monster HP", 150, -275, "", 26);
		game.LevelProgressLabel = Label(bottom, "Level Progress", 150, -320, "", 28);
		// Tap Area passes a null sprite, so Button makes a bare 700 x 420 UIWidget with a collider
		// of that size. A click anywhere in it calls monsters.GetHit.
		Button(ui, "Tap Area", 150, 20, monsters.GetHit, null, 700, 420);
		monsters.SpawnedItemContainer = Obj(ui, "Spawned Items", 150, 0).transform;

		// The side panel (heroes, or the guardian's powers at infinity): a scroll view; its grid's rows go down.
		GameObject side = Obj(ui, "Heroes", -450, 150);
		Add<UIPanel>(side);
		menu.SidePanelScrollView = Add<UIScrollView>(side);
		menu.SidePanel = side.transform;
		// A vertical arrangement with maxPerLine 0 puts every child in one column, with cell
		// height taken from Constants.SIDE_GRID_HERO_CELL_SIZE. The side object already has a
		// panel, so Grid adds none.
		heroes.SideGrid = infinity.SideGrid = Grid(side.transform, "Grid", 0, 0, 400, 1020, UIGrid.Arrangement.Vertical, 0, 400, Constants.SIDE_GRID_HERO_CELL_SIZE);
		// The spacer is a child of the grid, so the grid lays it out like a row. Alpha 0 hides it
		// while it still takes up its 112 pixels.
		UISprite spacer = Sprite(heroes.SideGrid.transform, "Spacer", 0, 0, "Spacer", 400, 112);
		spacer.alpha = 0f;
		heroes.SideGridSpacerSprite = infinity.SideGridSpacerSprite = spacer;
		heroes.ButtonPrefab = HeroRow;
		infinity.PowerPanelItemPrefab = PowerRow;

		// Infinity: guardian turning buttons and the token window.
		GameObject inf = Obj(ui, "Infinity");
		infinity.InfinityPanel = Add<UIPanel>(inf);
		GameObject guardians = Obj(inf.transform, "Guardian UI");
		infinity.GuardianUI = guardians;
		// The guardian arrows at x -100 and 400 sit on either side of x 150, where the monster's
		// column, the name label and the title label are.
		Button(guardians.transform, "Left Button", -100, -250, infinity.SelectLeftGuardian, "ArrowLeft", 80, 80);
		Button(guardians.transform, "Right Button", 400, -250, infinity.SelectRightGuardian, "ArrowRight", 80, 80);
		infinity.GuardianNameLabel = Label(guardians.transform, "Name", 150, -220, "", 36);
		infinity.GuardianTitleLabel = Label(guardians.transform, "Title", 150, -270, "", 26);
		// The guardian UI starts inactive, and so does the token window below.
		guardians.SetActive(false);
		Transform window = Obj(inf.transform, "Token Window").transform;
		infinity.InfinityTokenWindow = window.gameObject;
		Sprite(window, "Background", 0, 0, "Window", 900, 560);
		infinity.InfinityWindowText = Label(window, "Text", 0, 60, "", 32);
		infinity.GoInfiniteButton = LabelButton(window, "Go Infinite Button", -170, -200, infinity.GoInfiniteButtonPressed, "GO INFINITE");
		infinity.ReturnToGameButton = LabelButton(window, "Return Button", 170, -200, infinity.ReturnToGameButtonPressed, "RETURN TO GAME");
		// Confirm and Cancel take the same positions as Go Infinite and Return. All four buttons
		// are active inside the window as built.
		infinity.ConfirmGoInfiniteButton = LabelButton(window, "Confirm Button", -170, -200, infinity.ConfirmGoInfiniteButtonPressed, "YES");
		infinity.CancelGoInfiniteButton = LabelButton(window, "Cancel Button", 170, -200, infinity.CancelGoInfiniteButtonPressed, "NO");
		Button(window, "Close Button", 420, 250, infinity.DismissInfinityTokenWindow, "ButtonIcons_Close", 60, 60);
		window.gameObject.SetActive(false);

		// The menu: six tabs in a window.
		Transform menuUI = Obj(ui, "Menu").transform;
		menu.MenuUI = menuUI;
		Transform mw = Obj(menuUI, "Window").transform;
		menu.MenuWindow = mw.gameObject;
		Sprite(mw, "Background", 0, 0, "Window", 1100, 640);
		Button(mw, "Close Button", 520, 290, menu.DismissMenu, "ButtonIcons_Close", 60, 60);
		// Each tab name also gives its button's caption in upper case.
		string[] names = { "Shop", "Achievements", "Info", "Help", "Settings", "Social" };
		UIButton[] tabButtons = new UIButton[6];
		Transform[] tabs = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			// Tab buttons go at x = -420 + 160 * i, giving -420, -260, -100, 60, 220 and 380. All
			// six call the same menu.TabButtonSelected.
			tabButtons[i] = LabelButton(mw, names[i] + " Button", -420 + 160 * i, 240, menu.TabButtonSelected, names[i].ToUpper());
			tabs[i] = Obj(mw, names[i] + " Tab").transform;
			// Only the Shop tab (i equal to 0) starts active.
			tabs[i].gameObject.SetActive(i == 0);
		}
		menu.ShopButton = tabButtons[0]; menu.AchievementsButton = tabButtons[1]; menu.InfoButton = tabButtons[2];
		menu.HelpButton = tabButtons[3]; menu.SettingsButton = tabButtons[4]; menu.SocialButton = tabButtons[5];
		menu.ShopTab = tabs[0].gameObject; menu.AchievementsTab = tabs[1].gameObject; menu.InfoTab = tabs[2].gameObject;
		menu.HelpTab = tabs[3].gameObject; menu.SettingsTab = tabs[4].gameObject; menu.SocialTab = tabs[5].gameObject;

		menu.LoadingIAPLabel = Label(tabs[0], "Loading Label", 0, 0, "LOADING ...", 30);
		// The shop grid is one vertical column of 110-high cells, 500 wide. Its Items parent gets
		// a panel from Grid.
		menu.IAPGrid = Grid(Obj(tabs[0], "Items", -250, 150).transform, "Grid", 0, 0, 500, 440, UIGrid.Arrangement.Vertical, 0, 500, 110);
		menu.IAPItemPrefab = IAPItem;
		menu.IAPDescriptionLabel = Label(tabs[0], "Description", 300, 0, "SELECT AN ITEM TO SEE WHAT IT GIVES.", 26);

		// A horizontal arrangement with maxPerLine 6 wraps after six 90 x 90 cells, so 14 children
		// fill rows of 6, 6 and 2.
		achievements.AchievementsGrid = Grid(Obj(tabs[1], "Items", -450, 150).transform, "Grid", 0, 0, 540, 440, UIGrid.Arrangement.Horizontal, 6, 90, 90);
		achievements.AchievementsButtonPrefab = AchievementButton;
		achievements.AchievementTitleLabel = Label(tabs[1], "Title", 300, 100, "", 32);
		achievements.AchievementDescriptionLabel = Label(tabs[1], "Description", 300, 0, "", 26);

		menu.InfoTextLabel = Label(tabs[2], "Text", 0, -40, "", 22);
		LabelButton(tabs[3], "Update Notes Button", 0, 0, menu.ShowUpdateNotes, "UPDATE NOTES");

		Transform settings = tabs[4];
		menu.SFXVolumeSlider = Slider(settings, "SFX Volume", -300, 150, menu.OnSFXVolumeChange, "SFX VOLUME");
		menu.MusicVolumeSlider = Slider(settings, "Music Volume", -300, 60, menu.OnMusicVolumeChange, "MUSIC VOLUME");
		// Only the GameObjects of the quality arrows are kept, not their UIButtons.
		menu.DecreaseQualityButton = Button(settings, "Quality Down Button", -460, -30, menu.DecreaseQualityLevel, "ArrowLeft", 60, 60).gameObject;
		menu.GraphicsQualityLabel = Label(settings, "Quality", -300, -30, "", 26);
		menu.IncreaseQualityButton = Button(settings, "Quality Up Button", -140, -30, menu.IncreaseQualityLevel, "ArrowRight", 60, 60).gameObject;
		// Each toggle keeps only its tick icon. The icon is a child of the button, 110 pixels left
		// of the button's centre.
		menu.ShakeOnCritButtonIcon = Sprite(LabelButton(settings, "Camera Shakes Button", -300, -120, menu.ToggleCameraShakes, "SHAKE ON CRITS").transform, "Icon", -110, 0, "ButtonIcons_Tick", 40, 40).gameObject;
		menu.CoinLabelsButtonIcon = Sprite(LabelButton(settings, "Coin Labels Button", -300, -200, menu.ToggleCoinLabels, "COIN LABELS").transform, "Icon", -110, 0, "ButtonIcons_Tick", 40, 40).gameObject;
		menu.CloudSaveText = Label(settings, "Cloud Text", 250, 150, "", 26);
		menu.CloudSaveUserLabel = Label(settings, "Cloud User", 250, 100, "", 22);
		// The two cloud buttons keep only their labels, whose text starts empty.
		menu.CloudButtonALabel = Label(Button(settings, "Cloud Button A", 150, 20, menu.CloudButtonAPressed, "Button", 180, 60).transform, "Label", 0, 0, "", 24);
		menu.CloudButtonBLabel = Label(Button(settings, "Cloud Button B", 350, 20, menu.CloudButtonBPressed, "Button", 180, 60).transform, "Label", 0, 0, "", 24);

		LabelButton(tabs[5], "Reddit Button", 0, 120, menu.LaunchReddit, "REDDIT");
		Label(tabs[5], "Promo Caption", 0, 20, "PROMO CODE:", 26);
		menu.PromoCodeInput = Input(tabs[5], "Promo Code", 0, -40, menu.PromoCodeTextUpdated, menu.PromoCodeTextSubmitted);
		// The whole menu window starts inactive, so none of its tabs show until it is activated.
		mw.gameObject.SetActive(false);

		// Notices, dialogs, banners and overlays go here; the blackout covers level changes.
		Transform notif = Obj(ui, "Notifications").transform;
		notes.NotificationUI = notif;
		// The blackout is 1280 x 720, which covers a 720-high screen. It starts at alpha 0 with
		// its fade tween starting from 0, and then the object is made inactive.
		notes.BlackoutSprite = Sprite(notif, "Blackout", 0, 0, "Black", 1280, 720);
		notes.BlackoutSprite.alpha = 0f;
		notes.BlackoutTweenAlpha = Tween<TweenAlpha>(notes.BlackoutSprite.gameObject, 0.5f, false);
		notes.BlackoutTweenAlpha.from = 0f;
		notes.BlackoutSprite.gameObject.SetActive(false);
		notes.NotificationLabelPrefab = NotificationLabel;
		notes.DialogPrefab = HeroDialog;
		notes.BannerPrefab = AchievementBanner;
		notes.InfoOverlayPrefab = InfoOverlay;

		// The monster controller is given prefab references only; none of these prefabs is placed
		// in the scene.
		monsters.HitParticleEffectPrefab = HitEffect;
		monsters.CriticalHitParticleEffectPrefab = CriticalHitEffect;
		monsters.SmokePuffParticleEffectPrefab = SmokePuff;
		monsters.GoldFont = GoldFont;
		monsters.NormalFont = NormalFont;
		monsters.HitDamageLabel = HitLabel;
		monsters.CoinPrefab = Coin;
		monsters.InfinityTokenPrefab = InfinityToken;
		monsters.InfinityGemPrefab = InfinityGem;
	}

	/// <summary>
	/// Makes every prefab through Driver.NewPrefab and keeps each one in a static field. Prefabs
	/// the scripts load by path are registered, and so is one monster prefab per distinct
	/// PrefabName along with the sceneries.
	/// </summary>
	static void MakePrefabs()
	{
		GoldFont = Add<UIFont>(Driver.NewPrefab("Gold Font"));
		NormalFont = Add<UIFont>(Driver.NewPrefab("Normal Font"));

		NotificationLabel = Driver.NewPrefab("Notification");
		NotificationLabelController notice = Add<NotificationLabelController>(NotificationLabel);
		notice.Label = Add<UILabel>(NotificationLabel);
		notice.Label.fontSize = 48;
		notice.Label.width = 800;
		// This tween is made with play set to true, so it is enabled on the prefab and starts from
		// alpha 0.
		notice.AlphaTween = Tween<TweenAlpha>(NotificationLabel, 0.5f, true);
		notice.AlphaTween.from = 0f;
		notice.notificationLabelDisplayTime = 1.5f;

		HeroDialog = Driver.NewPrefab("Dialog");
		Transform d = HeroDialog.transform;
		DialogController dialog = Add<DialogController>(HeroDialog);
		Add<UIPanel>(HeroDialog);
		dialog.DialogTweenAlpha = Tween<TweenAlpha>(HeroDialog, 0.3f, true);
		dialog.DialogTweenAlpha.from = 0f;
		// The shade covers 1280 x 720 at half alpha behind the dialog window.
		dialog.BackgroundButtonSprite = Sprite(d, "Shade", 0, 0, "Black", 1280, 720);
		dialog.BackgroundButtonSprite.alpha = 0.5f;
		dialog.Window = Sprite(d, "Window", 0, -200, "DialogWindow", 1000, 240);
		dialog.HeroSprite = Sprite(d, "Hero", -420, -200, "hero1", 160, 160);
		dialog.DialogLabel = Label(d, "Text", 40, -200, "", 30);
		// The page button has no sprite, so it is a bare widget. The sprite kept in the field is
		// the icon child on it, and a click pages the dialog.
		dialog.ButtonSprite = Sprite(Button(d, "Button", 440, -260, dialog.PageDialog, null, 80, 80).transform, "Icon", 0, 0, "ButtonIcons_Next", 60, 60);

		AchievementBanner = Driver.NewPrefab("Achievement Banner");
		Transform ab = AchievementBanner.transform;
		AchievementBannerController banner = Add<AchievementBannerController>(AchievementBanner);
		Add<UIPanel>(AchievementBanner);
		banner.BannerTweenAlpha = Tween<TweenAlpha>(AchievementBanner, 0.3f, true);
		banner.BannerTweenAlpha.from = 0f;
		// The banner spans y 175 to 305 around its centre of 240. The name, description and
		// benefit labels at 280, 240 and 200 all fall inside it.
		banner.BannerSprite = Sprite(ab, "Sprite", 0, 240, "Banner", 700, 130);
		banner.AchievementName = Label(ab, "Name", 0, 280, "", 32);
		banner.AchievementDescription = Label(ab, "Description", 0, 240, "", 24);
		banner.AchievementBenefit = Label(ab, "Benefit", 0, 200, "", 24);

		InfoOverlay = Driver.NewPrefab("Info Overlay");
		Transform io = InfoOverlay.transform;
		InfoOverlayController overlay = Add<InfoOverlayController>(InfoOverlay);
		overlay.background = Sprite(io, "Background", 0, 0, "Window", 1000, 640);
		overlay.InfoTitleLabel = Label(io, "Title", 0, 270, "", 40);
		overlay.InfoSubTitleLabel = Label(io, "Subtitle", 0, 220, "", 28);
		overlay.InfoTextLabel = Label(io, "Text", 0, -40, "", 22);
		// Width and height are set after Label's own sizing, which would otherwise make an empty
		// label only 40 x 30.
		overlay.InfoTextLabel.width = 900;
		overlay.InfoTextLabel.height = 480;
		Button(io, "Close Button", 470, 290, overlay.DismissOverlay, "ButtonIcons_Close", 60, 60);

		// One hero row, 400 x 200 (cells are 224 high).
		HeroRow = Driver.NewPrefab("Hero");
		Transform hr = HeroRow.transform;
		HeroPanelItemController hero = Add<HeroPanelItemController>(HeroRow);
		hero.HeroButtonBackgroundSprite = Sprite(hr, "Background", 0, 0, "HeroPanel", 400, 200);
		hero.HeroSprite = Sprite(hr, "Portrait", -140, 40, "", 100, 100);
		hero.HeroSpriteTweenPosition = Tween<TweenPosition>(hero.HeroSprite.gameObject, 0.6f, false);
		// The tween's from and to both equal the portrait's current local position (-140, 40), so
		// playing it as built moves nothing until a script changes an end.
		hero.HeroSpriteTweenPosition.from = hero.HeroSpriteTweenPosition.to = hero.HeroSprite.transform.localPosition;
		hero.HeroSpriteTweenRotation = Tween<TweenRotation>(hero.HeroSprite.gameObject, 0.6f, false);
		hero.HeroNameLabel = Label(hr, "Name", 30, 75, "", 26);
		hero.HeroLevelLabel = Label(hr, "Level", 30, 45, "", 22);
		hero.HeroDetailsLabel = Label(hr, "Details", 30, 15, "", 18);
		hero.InfinityGemsSprite = Sprite(hr, "Gems", -175, -15, "Infinity Gem", 30, 30);
		hero.InfinityGemsLabel = Label(hr, "Gems Label", -135, -15, "", 18);
		// The Info child at y -55 gets its own panel, so widgets under it are drawn by that panel
		// rather than the side panel.
		Transform info = Obj(hr, "Info", 0, -55).transform;
		hero.InfoPanel = Add<UIPanel>(info.gameObject);
		hero.PanelContextLabel = Label(info, "Context", 30, 10, "", 16);
		hero.PanelContextLabel.width = 260;
		hero.PanelContextLabel.height = 30;
		// The skill grid is horizontal with maxPerLine 0, so all skills go in one row. Its cells
		// are 52 wide for 50-wide skill buttons, leaving 2 pixels between them. Grid adds no panel
		// because Info already has one.
		hero.SkillsGrid = Grid(info, "Skills", -170, -20, 360, 50, UIGrid.Arrangement.Horizontal, 0, 52, 50);
		// The skill button prefab is built once and kept both in the static field and on the hero
		// row controller.
		hero.SkillButtonPrefab = SkillButton = MakeSkillButton();
		hero.ActionButton = Button(hr, "Action Button", 150, 30, null, "ActionButton", 100, 80);
		// GetComponent finds the UISprite that Button created on this same object, because a
		// sprite name was given.
		hero.ActionButtonBackgroundSprite = hero.ActionButton.GetComponent<UISprite>();
		hero.ActionButtonLabel = Label(hero.ActionButton.transform, "Label", 0, 0, "", 20);
		// The action button has no onClick; its press, release and drag all go through Hold to the
		// hero row controller.
		Hold(hero.ActionButton.gameObject, hero.HeroActionButtonPressed, hero.HeroActionButtonReleased, hero.HeroActionButtonDragged);

		// One guardian power row, 400 x 190 (cells are 208 high).
		PowerRow = Driver.NewPrefab("Power");
		Transform pr = PowerRow.transform;
		PowerPanelItemController power = Add<PowerPanelItemController>(PowerRow);
		// The power row's background sprite is not kept in any field.
		Sprite(pr, "Background", 0, 0, "PowerPanel", 400, 190);
		power.PowerSprite = Sprite(pr, "Icon", -150, 45, "", 80, 80);
		power.PowerNameLabel = Label(pr, "Name", 30, 70, "", 26);
		power.PowerLevelLabel = Label(pr, "Level", 30, 40, "", 22);
		power.PanelContextLabel = Label(pr, "Context", -30, -45, "", 16);
		power.PanelContextLabel.width = 300;
		power.PanelContextLabel.height = 90;
		power.ActionButton = Button(pr, "Action Button", 150, 20, null, "ActionButton", 100, 80);
		power.ActionButtonLabel = Label(power.ActionButton.transform, "Label", 0, 0, "", 20);
		Hold(power.ActionButton.gameObject, power.PowerActionButtonPressed, power.PowerActionButtonReleased, power.PowerActionButtonDragged);
		power.InfoPanelButton = Button(pr, "Info Button", 150, -60, power.ToggleInfoPanel, "ButtonIcons_Info", 40, 40);
		// PowerInfo is an empty child with no widgets of its own.
		power.PowerInfo = Obj(pr, "Info");

		// An achievement: its UIButton sits on a child, as AchievementsController reads the button's parent.
		AchievementButton = Driver.NewPrefab("Achievement");
		Transform ac = AchievementButton.transform;
		AchievementButtonController achievement = Add<AchievementButtonController>(AchievementButton);
		// The UIButton and its click handler live on the Button child. The controller sits on the
		// root, and the icon and lock are siblings of the button.
		Button(ac, "Button", 0, 0, achievement.ButtonSelected, "AchievementFrame", 80, 80);
		achievement.IconSprite = Sprite(ac, "Icon", 0, 0, "", 64, 64);
		// The lock sits at (22, -22), inside the bottom-right of the 80 x 80 frame.
		achievement.LockSprite = Sprite(ac, "Lock", 22, -22, "Lock", 26, 26);

		// A shop item: its first child is the frame it scales to show the selection.
		IAPItem = Driver.NewPrefab("IAP Item");
		Transform it = IAPItem.transform;
		IAPItemController item = Add<IAPItemController>(IAPItem);
		// The frame is created first, so it is child index 0 of the item.
		Button(it, "Frame", 0, 0, item.IAPButtonSelected, "IAPFrame", 500, 100);
		item.IconSprite = Sprite(it, "Icon", -200, 0, "", 80, 80);
		item.TitleLabel = Label(it, "Title", -40, 20, "", 24);
		item.ValueLabel = Label(it, "Value", -40, -20, "", 24);
		// Only the cost label on the buy button is kept.
		item.CostLabel = Label(Button(it, "Buy Button", 180, 0, item.BuyButtonPressed, "BuyButton", 120, 70).transform, "Cost", 0, 0, "", 22);
		item.BonusBanner = Sprite(it, "Bonus Banner", 200, 40, "Banner", 80, 30).gameObject;
		item.BonusLabel = Label(item.BonusBanner.transform, "Label", 0, 0, "", 18);

		// Only the infinity token sets the token flag; the coin and the gem differ from it only in
		// name and sprite.
		Coin = MakeCoin("Coin", "gold_coin", false);
		InfinityToken = MakeCoin("Infinity Token", "infinity_token", true);
		InfinityGem = MakeCoin("Infinity Gem", "infinity_gem", false);

		// The hit label is a bare UILabel at font size 40 with a HitLabelAnimator. The three
		// effects below are objects holding only an empty ParticleSystem.
		HitLabel = Driver.NewPrefab("Hit Label");
		Add<UILabel>(HitLabel).fontSize = 40;
		Add<HitLabelAnimator>(HitLabel);
		HitEffect = Driver.NewPrefab("Hit Effect");
		Add<ParticleSystem>(HitEffect);
		CriticalHitEffect = Driver.NewPrefab("Critical Hit Effect");
		Add<ParticleSystem>(CriticalHitEffect);
		SmokePuff = Driver.NewPrefab("Smoke Puff");
		Add<ParticleSystem>(SmokePuff);

		// Resources the scripts load by path.
		GenericDialog = Driver.NewPrefab("Generic Dialog");
		Transform gd = GenericDialog.transform;
		GenericDialogController generic = Add<GenericDialogController>(GenericDialog);
		Sprite(gd, "Background", 0, 0, "Window", 700, 400);
		generic.TitleLabel = Label(gd, "Title", 0, 150, "", 36);
		generic.DialogText = Label(gd, "Text", 0, 40, "", 26);
		generic.DialogText.width = 620;
		generic.DialogText.height = 160;
		generic.AcceptButtonLabel = Label(Button(gd, "Accept Button", -150, -140, generic.AcceptButtonPressed, "Button", 220, 70).transform, "Label", 0, 0, "", 26);
		generic.DeclineButtonLabel = Label(Button(gd, "Decline Button", 150, -140, generic.DeclineButtonPressed, "Button", 220, 70).transform, "Label", 0, 0, "", 26);
		// The path string must match what the scripts pass when they load the resource, because
		// Driver keeps the prefab under exactly this key.
		Driver.RegisterResource("Prefabs/UI/Generic Dialog", GenericDialog);

		RegistrationWindow = Driver.NewPrefab("Registration Window");
		Transform rw = RegistrationWindow.transform;
		RegistrationController registration = Add<RegistrationController>(RegistrationWindow);
		Sprite(rw, "Background", 0, 0, "Window", 700, 460);
		Label(rw, "Title", 0, 180, "REGISTER FOR CLOUD SAVES", 32);
		// All three inputs share InputChanged for edits, and each has its own submit handler.
		registration.UsernameEntry = Input(rw, "Username", 0, 100, registration.InputChanged, registration.UsernameSubmitted);
		registration.PasswordEntry = Input(rw, "Password", 0, 20, registration.InputChanged, registration.PasswordSubmitted);
		registration.EmailEntry = Input(rw, "Email", 0, -60, registration.InputChanged, registration.EmailSubmitted);
		registration.RegisterButton = LabelButton(rw, "Register Button", 0, -160, registration.RegisterButtonPressed, "REGISTER").gameObject;
		Button(rw, "Close Button", 320, 200, registration.DismissRegistrationWindow, "ButtonIcons_Close", 60, 60);
		Driver.RegisterResource("Prefabs/UI/Registration Window", RegistrationWindow);

		LoginWindow = Driver.NewPrefab("Login Window");
		Transform lw = LoginWindow.transform;
		LoginController login = Add<LoginController>(LoginWindow);
		Sprite(lw, "Background", 0, 0, "Window", 700, 400);
		Label(lw, "Title", 0, 150, "LOG IN TO LOAD YOUR CLOUD SAVE", 32);
		login.UsernameEntry = Input(lw, "Username", 0, 70, login.InputChanged, login.UsernameSubmitted);
		login.PasswordEntry = Input(lw, "Password", 0, -10, login.InputChanged, login.PasswordSubmitted);
		login.LoginButton = LabelButton(lw, "Login Button", 0, -120, login.LoginButtonPressed, "LOG IN").gameObject;
		Button(lw, "Close Button", 320, 170, login.DismissLoginWindow, "ButtonIcons_Close", 60, 60);
		Driver.RegisterResource("Prefabs/UI/Login Window", LoginWindow);

		// A blank monster for each prefab name (one blank clip in each of its four lists) and a blank scenery each.
		AnimationClip idle = Clip<AnimationClip>("Idle"), hit = Clip<AnimationClip>("Hit"), action = Clip<AnimationClip>("Action"), death = Clip<AnimationClip>("Death");
		// The set removes duplicates by path. Monsters that share a PrefabName get one prefab,
		// because HashSet.Add returns false for a repeat and the loop skips it.
		HashSet<string> done = new HashSet<string>();
		foreach (MonsterDetails m in MonsterDetailsInitializer.InitializeMonstersData())
		{
			string path = "Prefabs/Monsters/" + m.PrefabName;
			if (!done.Add(path)) continue;
			GameObject monster = Driver.NewPrefab(m.PrefabName);
			CharacterAnimator animator = Add<CharacterAnimator>(monster);
			animator.IdleAnimationClips.Add(idle);
			animator.HitAnimationClips.Add(hit);
			animator.ActionAnimationClips.Add(action);
			animator.DeathAnimationClips.Add(death);
			Driver.RegisterResource(path, monster);
		}
		foreach (string name in Sceneries)
		{
			GameObject scenery = Driver.NewPrefab(name);
			// Only the infinity scenery gets a rotation tween, which lasts one second and starts
			// disabled.
			if (name == "infinity") Tween<TweenRotation>(scenery, 1f, false);
			Driver.RegisterResource("Prefabs/Scenes/" + name, scenery);
		}
	}

	/// <summary>
	/// Builds the skill button prefab. The UIButton and a 50 x 50 collider go on the root itself
	/// instead of through Button, with the frame, icon and cost label as children.
	/// </summary>
	static GameObject MakeSkillButton()
	{
		GameObject g = Driver.NewPrefab("Skill");
		SkillButtonController skill = Add<SkillButtonController>(g);
		skill.SkillButton = Add<UIButton>(g);
		Add<BoxCollider>(g).size = new Vector3(50, 50, 0);
		EventDelegate.Add(skill.SkillButton.onClick, skill.SkillButtonSelected);
		skill.SkillButtonSprite = Sprite(g.transform, "Frame", 0, 0, "SkillFrame", 50, 50);
		skill.SkillIconSprite = Sprite(g.transform, "Icon", 0, 0, "", 40, 40);
		skill.SkillCostLabel = Label(g.transform, "Cost", 0, -32, "", 14);
		// Gray at half brightness and white are stored as the disabled and default tints.
		skill.DisabledTintColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		skill.DefaultTintColor = Color.white;
		return g;
	}

	// A coin, token or gem: the tappable sprite (collider off until it lands) fades out and then removes the coin;
	// the value label shows on pickup.
	static GameObject MakeCoin(string name, string sprite, bool token)
	{
		GameObject g = Driver.NewPrefab(name);
		CoinAnimator coin = Add<CoinAnimator>(g);
		coin.iSInfinityToken = token;
		UIButton b = Button(g.transform, "Sprite", 0, 0, coin.ManualPickup, sprite, 50, 50);
		coin.CoinSprite = b.GetComponent<UISprite>();
		coin.CoinButtonBoxColider = b.GetComponent<BoxCollider>();
		// The collider starts disabled, so a freshly spawned coin cannot be tapped.
		coin.CoinButtonBoxColider.enabled = false;
		coin.CoinAlphaTween = Tween<TweenAlpha>(b.gameObject, 1f, false);
		coin.CoinAlphaTween.to = 0f;
		// RemoveLabel runs when the sprite's fade finishes. The tween starts disabled, so this
		// happens only after a script plays it.
		EventDelegate.Add(coin.CoinAlphaTween.onFinished, coin.RemoveLabel);
		coin.ValueGrantedLabel = Label(g.transform, "Value", 0, 40, "", 28);
		// The value label starts invisible at alpha 0.
		coin.ValueGrantedLabel.alpha = 0f;
		coin.GoldGrantedLabelAlphaTween = Tween<TweenAlpha>(coin.ValueGrantedLabel.gameObject, 1f, false);
		coin.GoldGrantedLabelAlphaTween.to = 0f;
		// Over one second the label rises from y 40 to 120, fades to 0 and grows to 1.5 times its
		// size.
		coin.GoldGrantedLabelPositionTween = Tween<TweenPosition>(coin.ValueGrantedLabel.gameObject, 1f, false);
		coin.GoldGrantedLabelPositionTween.from = new Vector3(0, 40, 0);
		coin.GoldGrantedLabelPositionTween.to = new Vector3(0, 120, 0);
		coin.GoldGrantedLabelScaleTween = Tween<TweenScale>(coin.ValueGrantedLabel.gameObject, 1f, false);
		coin.GoldGrantedLabelScaleTween.to = new Vector3(1.5f, 1.5f, 1f);
		return g;
	}

	// --- helpers ---

	// A root whose scale makes the screen span +-1 world unit in height, as NGUI's root does.
	static Transform UIRoot(string name)
	{
		GameObject g = Obj(null, name);
		// A Screen.height of 720 gives a scale of 2/720, so 360 pixels up reaches world y 1. On a
		// 1080-high screen the same 360 pixels reach only about 0.667.
		g.transform.localScale = Vector3.one * (2f / Screen.height);
		return g.transform;
	}

	static GameObject Obj(Transform parent, string name, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the local values are written, so the position, identity
		// rotation and unit scale below end up relative to the parent.
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		return g;
	}

	// Adds a component with its public list and array fields empty, as the engine's scene loading leaves them.
	static T Add<T>(GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields the component's own initializer already filled are kept, and readonly fields
			// are skipped.
			if (f.GetValue(c) != null || f.IsInitOnly) continue;
			// An array field gets a zero-length array of its element type, so a Transform[]
			// becomes an empty Transform array. A field of exactly List<T> gets a new empty list,
			// and every other field type is left as it is.
			if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}
		return c;
	}

	/// <summary>
	/// Adds a widget of type T on a new child at (x, y) and sets its size in pixels. Every sprite,
	/// label and bare widget here is made through this method.
	/// </summary>
	static T Widget<T>(Transform parent, string name, float x, float y, int w, int h) where T : UIWidget
	{
		T widget = Add<T>(Obj(parent, name, x, y));
		widget.width = w;
		widget.height = h;
		return widget;
	}

	static UILabel Label(Transform parent, string name, float x, float y, string text, int size)
	{
		// Width is two thirds of the font size per character, and never below 40. For example,
		// "DOWNLOAD" at size 24 gives 8 * 24 * 2 / 3 = 128, while an empty label gets 40. Height
		// is the size plus 8.
		UILabel l = Widget<UILabel>(parent, name, x, y, Math.Max(40, text.Length * size * 2 / 3), size + 8);
		l.text = text;
		l.fontSize = size;
		return l;
	}

	static UISprite Sprite(Transform parent, string name, float x, float y, string sprite, int w, int h)
	{
		UISprite s = Widget<UISprite>(parent, name, x, y, w, h);
		s.spriteName = sprite;
		return s;
	}

	// A button: its sprite (or a bare widget), a collider of its size and a UIButton running onClick.
	static UIButton Button(Transform parent, string name, float x, float y, EventDelegate.Callback onClick, string sprite, int w, int h)
	{
		// With a sprite name the button's object is a UISprite; with a null name it is a bare,
		// invisible UIWidget.
		GameObject g = sprite != null ? Sprite(parent, name, x, y, sprite, w, h).gameObject : Widget<UIWidget>(parent, name, x, y, w, h).gameObject;
		// The collider matches the widget's pixel size in the same local units and has zero depth.
		Add<BoxCollider>(g).size = new Vector3(w, h, 0);
		UIButton b = Add<UIButton>(g);
		// A null callback leaves onClick empty; callers do this when they wire the button through
		// Hold or elsewhere.
		if (onClick != null) EventDelegate.Add(b.onClick, onClick);
		return b;
	}

	static UIButton LabelButton(Transform parent, string name, float x, float y, EventDelegate.Callback onClick, string text)
	{
		// Every label button is a 240 x 60 "Button" sprite.
		UIButton b = Button(parent, name, x, y, onClick, "Button", 240, 60);
		// At size 24, "RETURN TO GAME" gives 14 * 24 * 2 / 3 = 224, which fits within the 240-wide
		// button.
		Label(b.transform, "Label", 0, 0, text, 24);
		return b;
	}

	static PressHandlers Hold(GameObject g, EventDelegate.Callback press, EventDelegate.Callback release, EventDelegate.Callback drag)
	{
		// PressHandlers goes on the given object, and only the callbacks that are not null are
		// added.
		PressHandlers h = Add<PressHandlers>(g);
		if (press != null) EventDelegate.Add(h.onPress, press);
		if (release != null) EventDelegate.Add(h.onRelease, release);
		if (drag != null) EventDelegate.Add(h.onDrag, drag);
		return h;
	}

	static UIInput Input(Transform parent, string name, float x, float y, EventDelegate.Callback onChange, EventDelegate.Callback onSubmit)
	{
		// Each input is a 400 x 60 field with a collider of the same size. Its text label is a
		// child assigned to UIInput.label.
		UISprite field = Sprite(parent, name, x, y, "InputField", 400, 60);
		Add<BoxCollider>(field.gameObject).size = new Vector3(400, 60, 0);
		UIInput input = Add<UIInput>(field.gameObject);
		input.label = Label(field.transform, "Label", 0, 0, "", 28);
		// Both callbacks are added with no null check, unlike in Button and Hold.
		EventDelegate.Add(input.onChange, onChange);
		EventDelegate.Add(input.onSubmit, onSubmit);
		return input;
	}

	static UISlider Slider(Transform parent, string name, float x, float y, EventDelegate.Callback onChange, string caption)
	{
		// The slider is a 300 x 30 sprite with a collider of that size, and its caption sits 35
		// pixels above it.
		UISlider slider = Add<UISlider>(Sprite(parent, name, x, y, "Slider", 300, 30).gameObject);
		Add<BoxCollider>(slider.gameObject).size = new Vector3(300, 30, 0);
		Label(slider.transform, "Label", 0, 35, caption, 22);
		EventDelegate.Add(slider.onChange, onChange);
		return slider;
	}

	// A grid with a widget beside it, under a parent that gets a panel.
	static UIGrid Grid(Transform parent, string name, float x, float y, int w, int h, UIGrid.Arrangement arrangement, int maxPerLine, float cellWidth, float cellHeight)
	{
		// A panel is added to the parent only if it has none. A grid under an object that already
		// has one, such as the side panel or the hero row's Info, uses that panel.
		if (parent.GetComponent<UIPanel>() == null) Add<UIPanel>(parent.gameObject);
		GameObject g = Obj(parent, name, x, y);
		UIGrid grid = Add<UIGrid>(g);
		grid.arrangement = arrangement;
		grid.maxPerLine = maxPerLine;
		grid.cellWidth = cellWidth;
		grid.cellHeight = cellHeight;
		// The UIWidget on the grid's own object gives the grid a w x h area.
		UIWidget widget = Add<UIWidget>(g);
		widget.width = w;
		widget.height = h;
		return grid;
	}

	static T Tween<T>(GameObject g, float duration, bool play) where T : UITweener
	{
		T t = Add<T>(g);
		t.duration = duration;
		// With play set to false the tweener component is disabled, so it does nothing until a
		// script enables or plays it.
		t.enabled = play;
		return t;
	}

	/// <summary>
	/// Creates a bare asset of type T with only its name set. It is used for both the audio clips
	/// and the animation clips.
	/// </summary>
	static T Clip<T>(string name) where T : UnityEngine.Object, new()
	{
		T c = new T();
		c.name = name;
		return c;
	}
}
