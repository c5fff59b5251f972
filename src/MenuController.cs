/*
 * Drives the in-game menu of a Unity scene. It restores saved settings (volume, graphics quality,
 * camera shake, coin labels and auto-advance) from PlayerPrefs into the UI and the other
 * controllers, then keeps both in step as the player toggles them. It also switches between menu
 * tabs, builds the stats text, and reflects the Parse cloud-save login state on two multi-purpose
 * buttons. In-app purchases run through Unibiller events: once the biller reports ready, the shop
 * grid is rebuilt from the purchasable items, and each completed purchase grants its reward,
 * refreshes the grid and saves the game.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Parse;

/// <summary>
/// Single persistent instance reached through Instance. Start reads DataController,
/// MonsterController, GameController and ParseUser, so those singletons must already exist when
/// this object starts.
/// </summary>
public class MenuController : MonoBehaviour {
	
	public static MenuController Instance;								// class singleton reference
	
	public Transform MenuUI;											// UI Scene Transform
	
	public GameObject MenuWindow;										// GameObject of our in-game menu
	
	public GameObject ShopTab;											// GameObject of the shop tab
	public GameObject AchievementsTab;									// GameObject of the achievements tab
	public GameObject InfoTab;											// GameObject of the info tab
	public GameObject HelpTab;											// GameObject of the help tab
	public GameObject SettingsTab;										// GameObject of the settings tab
	public GameObject SocialTab;										// GameObject of the social tab
	
	public GameObject SnowEffect;										// GameObject of awesome snow particle system
	
	public UILabel CloudButtonALabel;									// UILabel of the first cloud save button
	public UILabel CloudButtonBLabel;									// UILabel of the second cloud save button
	public UILabel CloudSaveText;										// UILabel of the cloud save status text
	public UILabel CloudSaveUserLabel;									// UILabel of the logged-in username (if it exists)
	
	public GameObject DecreaseQualityButton;							// GameObject of our graphics decrease quality button
	public GameObject IncreaseQualityButton;							// GameObject of our graphics increase quality button
	
	public UIButton ShopButton;											// UIButton of the shop button
	public UIButton AchievementsButton;									// UIButton of the achievements button
	public UIButton InfoButton;											// UIButton of the info button
	public UIButton HelpButton;											// UIButton of the help button
	public UIButton SocialButton;										// UIButton of the social button
	public UIButton SettingsButton;										// UIButton of the settings button
	
	public UISlider SFXVolumeSlider;									// UISlider of the SFX volume slider
	public UISlider MusicVolumeSlider;									// UISlider of the music volume slider
	public UILabel GraphicsQualityLabel;								// UILabel of the text for the current quality level
	
	public UILabel InfoTextLabel;										// UILabel of the stats text for the info tab
	
	public Transform SidePanel;											// Transform of the panel on the left
	public GameObject ShakeOnCritButtonIcon;                            // GameObject that is the disable shake crits button icon
    public GameObject CoinLabelsButtonIcon;                             // GameObject that is the disable coin labels button icon
    public UIScrollView SidePanelScrollView;							// UIScrollView of the panel on the left
	
	public UILabel LoadingIAPLabel;										// UILabel of the loading IAP text
	public UIGrid IAPGrid;												// UIGrid of our IAP item grid
	public GameObject IAPItemPrefab;									// prefab of single IAP item button
	public UILabel IAPDescriptionLabel;									// UILabel of our description on the IAP item
	public UIInput PromoCodeInput;										// UIInput of redeem code
	
	public UILabel LevelsToBuyLabel;									// UILabel of the X buy levels
		
	public GameObject PowerPackUIPanel;									// GameObject panel to show/hide the buttons unlocked by the power pack purchase
	public GameObject BuyAllSkillsButton;								// GameObject of the buy all skills button
	public GameObject FFIcon;											// GameObject of the FF icon to toggle auto-advance mode
	public GameObject PausedIcon;										// GameObject of the paused icon to toggle auto-advance mode
	/// <summary>
	/// Cycles through 1, 10, 25, 100 and int.MaxValue in PowerLevelButtonPressed, where
	/// int.MaxValue is shown as "MAX".
	/// </summary>
	public int NumberOfLevelsToBuy = 1;									// number of levels to buy
	
	public bool AutoAdvanceMode;											// if auto-advance mode is on or not
	
	/// <summary>
	/// Set only after a successful biller-ready event; ShowMenu rebuilds the IAP grid only while
	/// this is true.
	/// </summary>
	private bool billerReady = false;									// if the unibill biller is ready or not
	
	/// <summary>
	/// Kept between 1 and 5 by IncreaseQualityLevel and DecreaseQualityLevel, and mapped to
	/// QualitySettings index currentQualityLevel - 1.
	/// </summary>
	private int currentQualityLevel = Constants.DEFAULT_QUALITY_LEVEL;								// the current quality level of settings (1 = worst, 5 best)
	/// <summary>
	/// Captured in Start so onPurchased can restore the label after a purchase has changed it.
	/// </summary>
	private string defaultIAPLabelText;									// default string of the IAP description label
	
	/// <summary>
	/// Starts at the origin, so the first Update call hides off-screen items whenever the panel is
	/// not at the origin.
	/// </summary>
	private Vector3 cachedSidePanelPosition = Vector3.zero;             // the last recorded SidePanel position
	
	/// <summary>
	/// The first instance survives scene loads and claims Instance. Any later copy destroys its own
	/// GameObject, so only one menu and one set of IAP event subscriptions are meant to exist.
	/// </summary>
	void Awake() {
		if (Instance == null) {
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
		else if (Instance != this) {
			Destroy(gameObject);
		}	
	}
	
	// Use this for initialization
	void Start() {
		
		// Must run before anything changes the description label, or onPurchased would restore the
		// wrong text.
		defaultIAPLabelText = IAPDescriptionLabel.text;
		
		LevelsToBuyLabel.text = "X" + NumberOfLevelsToBuy;
		
		// With the power pack unbought, the panel stays hidden whatever the argument is.
		ShowPowerPackButtons(true);
		ShowBuySkillsButtonIfAvailable();
		
		if (DataController.Instance.CurrentGameState.PowerPackPurchased) {
			// A missing preference reads as 1, so a power-pack owner with no saved choice starts
			// in auto-advance mode.
			if (PlayerPrefs.GetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1) == 1) {
				AutoAdvanceMode = true;
			}
			else {
				AutoAdvanceMode = false;
			}
			
			SetAutoAdvanceButtonState();
		}
		
		// Both sliders default to 0.5 when no volume has been saved. Setting the value may trigger
		// the change callbacks, which write the same value back.
		MusicVolumeSlider.value = PlayerPrefs.GetFloat(Constants.USER_PREF_MUSIC_VOLUME, 0.5f);
		SFXVolumeSlider.value = PlayerPrefs.GetFloat(Constants.USER_PREF_SFX_VOLUME, 0.5f);
		
		// Applying the stored level here also sets the frame-rate cap, the button visibility and
		// the snow effect in one place.
		currentQualityLevel = PlayerPrefs.GetInt(Constants.USER_PREF_GRAPHICS_QUALITY_LEVEL, Constants.DEFAULT_QUALITY_LEVEL);
		SetQualityLevel();
		
		LoadingIAPLabel.text = "IN APP PURCHASES DISABLED FOR WEB BUILD CURRENTLY.";
		
		// get default shake setting and set state
		bool shakeCrits = PlayerPrefs.GetInt(Constants.USER_PREF_CAMERA_SHAKES, 1) == 1 ? true : false;
		// The PlayerPrefs value is the source of truth, and a missing key counts as enabled (1).
		// The icon's active state mirrors the setting.
		MonsterController.Instance.AllowCameraShakes = shakeCrits;
		ShakeOnCritButtonIcon.SetActive(shakeCrits);
		
		// get default coin labels setting and set state
		bool coinLabels = PlayerPrefs.GetInt(Constants.USER_PREF_COIN_LABELS, 1) == 1 ? true : false;
		GameController.Instance.AllowCoinLabels = coinLabels;
		CoinLabelsButtonIcon.SetActive(coinLabels);
		
		// set our cloud save state
		if (ParseUser.CurrentUser == null) {
			SetCloudState(CloudState.DEFAULT);
		}
		else {
			SetCloudState(CloudState.LOGGED_IN);
			
			// set enable cloud saves as true
			DataController.Instance.EnableCloudSaves = true;
		}
		
		// Called last, so that every label the biller-ready handler touches is already set up.
		InitializeIAP();
	}
	
	// Update is called once per frame
	void Update() {
		
		// Escape closes the menu only while GameController reports it showing, and clears that
		// flag even if the window was already inactive.
		if (Input.GetKeyDown(KeyCode.Escape) && GameController.Instance.menuShowing) {
			if (MenuWindow.activeInHierarchy) {
				DismissMenu();
			}
			
			GameController.Instance.menuShowing = false;
		}
		
		// has the side panel moved?
		if (SidePanel.transform.localPosition != cachedSidePanelPosition) {
			
			// it has, set the new cachedSidePanelPosition
			cachedSidePanelPosition = SidePanel.transform.localPosition;
			
			// hide the hero panel items that are out of view
			HideOffscreenPanelItems();
		}
		
	}
	
	public void ShowUpdateNotes() {
		NotificationController.Instance.ShowUpdateNotes(true);
	}
	
	// toggle whether taps shake the screen
	public void ToggleCameraShakes() {
		// Reads the stored setting rather than the controller's field and writes its inverse. For
		// example, a stored 1 (shake on) becomes 0, shaking is disabled and the icon is hidden.
		bool camerasShake = PlayerPrefs.GetInt(Constants.USER_PREF_CAMERA_SHAKES, 1) == 1 ? true : false;
		MonsterController.Instance.AllowCameraShakes = !camerasShake;
		
		if (camerasShake) {
			PlayerPrefs.SetInt(Constants.USER_PREF_CAMERA_SHAKES, 0);
			ShakeOnCritButtonIcon.SetActive(false);
		}
		else {
			PlayerPrefs.SetInt(Constants.USER_PREF_CAMERA_SHAKES, 1);
            ShakeOnCritButtonIcon.SetActive(true);
		}	
	}
	
	// toggle whether gold labels appear on screen
	public void ToggleCoinLabels() {
		// Same toggle pattern as ToggleCameraShakes: the stored value (default 1) is inverted,
		// then pushed to GameController, PlayerPrefs and the icon.
		bool showCoinLabels = PlayerPrefs.GetInt(Constants.USER_PREF_COIN_LABELS, 1) == 1 ? true : false;
		GameController.Instance.AllowCoinLabels = !showCoinLabels;
		
		if (showCoinLabels) {
			PlayerPrefs.SetInt(Constants.USER_PREF_COIN_LABELS, 0);
			CoinLabelsButtonIcon.SetActive(false);
		}
		else {
			PlayerPrefs.SetInt(Constants.USER_PREF_COIN_LABELS, 1);
			CoinLabelsButtonIcon.SetActive(true);
		}	
	}
	
	/// <summary>
	/// Button A and button B change meaning by state: REGISTER and LOGIN when logged out, DISABLE
	/// and LOAD when logged in. The busy states hide both buttons so they cannot be pressed
	/// mid-operation.
	/// </summary>
	public void SetCloudState(CloudState state) {
		
		if (state == CloudState.REGISTERING) {
			CloudSaveText.text = "REGISTERING ...";
			CloudButtonALabel.transform.parent.gameObject.SetActive(false);
			CloudButtonBLabel.transform.parent.gameObject.SetActive(false);
			CloudSaveUserLabel.text = string.Empty;
		}
		else if (state == CloudState.LOGGING_IN) {
			CloudSaveText.text = "LOGGING IN ...";
			CloudButtonALabel.transform.parent.gameObject.SetActive(false);
			CloudButtonBLabel.transform.parent.gameObject.SetActive(false);
			CloudSaveUserLabel.text = string.Empty;
		}
		else if (state == CloudState.LOGGED_IN) {
			
			// If LOGGED_IN is requested with no current user, the method falls back to the DEFAULT
			// layout through a recursive call instead of showing an empty username.
			if (ParseUser.CurrentUser != null) {
				CloudSaveText.text = "CLOUD SAVE ENABLED";
				CloudButtonALabel.text = "DISABLE";
				CloudButtonBLabel.text = "LOAD";
				CloudButtonBLabel.transform.parent.gameObject.SetActive(true);
				CloudButtonALabel.transform.parent.gameObject.SetActive(true);
				CloudSaveUserLabel.text = "LOGGED IN AS " + ParseUser.CurrentUser.Username;
			}
			else {
				SetCloudState(CloudState.DEFAULT);
			}
		}
		else if (state == CloudState.LOADING_CLOUD_SAVE) {
			CloudSaveText.text = "LOADING CLOUD SAVE ...";
			CloudButtonALabel.transform.parent.gameObject.SetActive(false);
			CloudButtonBLabel.transform.parent.gameObject.SetActive(false);
			CloudSaveUserLabel.text = "LOGGED IN AS " + ParseUser.CurrentUser.Username;
		}
		else { // Default
			CloudSaveText.text = "CLOUD SAVE GAME:";
			CloudButtonALabel.text = "REGISTER";
			CloudButtonBLabel.text = "LOGIN";
			CloudButtonALabel.transform.parent.gameObject.SetActive(true);
			CloudButtonBLabel.transform.parent.gameObject.SetActive(true);
			CloudSaveUserLabel.text = string.Empty;
		}
		
	}
	
	/// <summary>
	/// While logged out, A opens the registration window. While logged in, A logs out, stops
	/// periodic cloud saves, and removes the local cloud-save file and its PlayerPrefs key.
	/// </summary>
	public void CloudButtonAPressed() {
		
		// we don't have a UI up
		if (ParseUser.CurrentUser == null) {
			// The prefab is loaded from Resources and parented under the menu UI root. The scale
			// is reset to one because the parent assignment keeps the world scale.
			GameObject registrationWindow = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Registration Window")) as GameObject;
			registrationWindow.transform.parent = MenuUI;
			registrationWindow.transform.localScale = Vector3.one;
		}
		else {
			// logout!
			ParseUser.LogOut();
			
			// update logged in username view
			SetCloudState(CloudState.DEFAULT);
			
			// stop our controller from saving to the cloud periodically
			DataController.Instance.EnableCloudSaves = false;
			
			// update UI text
			UpdateCloudSaveText();
			
			// delete save when logging out
			string cloudSavePath = Util.PathFromFileName(Constants.CLOUD_SAVE_GAME_FILENAME);
			if (File.Exists(Util.PathFromFileName(cloudSavePath))) {
				File.Delete(cloudSavePath);
			}
			// The PlayerPrefs key is deleted whether or not the file existed.
			PlayerPrefs.DeleteKey(Constants.CLOUD_SAVE_GAME_FILENAME);
		}
	}
	
	/// <summary>
	/// While logged out, B opens the login window. While logged in, it shows the loading state and
	/// starts ParseController's cloud-load coroutine on this component.
	/// </summary>
	public void CloudButtonBPressed() {
		if(ParseUser.CurrentUser == null) {
			GameObject loginWindow = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Login Window")) as GameObject;
			loginWindow.transform.parent = MenuUI;
			loginWindow.transform.localScale = Vector3.one;
		}
		else {
			// load cloud save!
			SetCloudState(CloudState.LOADING_CLOUD_SAVE);
			StartCoroutine(ParseController.Instance.LoadCloudSave(false));
		}
	}
	
	/// <summary>
	/// DateTime.MinValue marks a game state that was never cloud-saved and is shown as "NEVER". Any
	/// other time uses the "g" short date-and-time format of the current culture.
	/// </summary>
	public void UpdateCloudSaveText() {
		if (ParseUser.CurrentUser == null) {
			CloudSaveText.text = "CLOUD SAVE GAME:";
		}
		else {
			string timeString = "CLOUD SAVED: ";
			if (DataController.Instance.CurrentGameState.CloudSaveTime == DateTime.MinValue) {
				timeString += "NEVER";
			}
			else {
				timeString += DataController.Instance.CurrentGameState.CloudSaveTime.ToString("g");
			}	
			
			CloudSaveText.text = timeString;
		}
	}
	
	public void PromoCodeTextUpdated() {
		// Upper-cases the input on every edit, so the field always shows capitals.
		PromoCodeInput.value = PromoCodeInput.value.ToUpper();
	}
	
	public void PromoCodeTextSubmitted () {
		
		// Upper-cased again in case the submit arrives without a preceding update. The field is
		// cleared after handing the code to ParseController.
		string code = PromoCodeInput.value.ToUpper();
		
		ParseController.Instance.RedeemCode(code);
		
		PromoCodeInput.value = string.Empty;
	}
	
	// set power pack buttons display state
	public void ShowPowerPackButtons(bool showButtons) {
		if (DataController.Instance.CurrentGameState.PowerPackPurchased) {
			PowerPackUIPanel.SetActive(showButtons);
		}
		else {
			PowerPackUIPanel.SetActive(false);
		}
	}
	
	// shows the buy all skills button if the number of heroes supports it
	public bool ShowBuySkillsButtonIfAvailable() {
		
		// Without the power pack the button is always hidden and the skill scan is skipped.
		if (!DataController.Instance.CurrentGameState.PowerPackPurchased) {
			BuyAllSkillsButton.SetActive(false);
			return false;
		}
		
		bool showButton = false;
		
		for (int i = 0; i < DataController.Instance.CurrentGameState.Heroes.Count; i++) {
			HeroDetails hd = DataController.Instance.CurrentGameState.Heroes[i];
			for (int j = 0; j < hd.Skills.Count; j++) {
				SkillDetails sd = hd.Skills[j];
				if (DataController.Instance.CurrentGameState.CurrentGold >= sd.SkillCost && sd.LevelUnlocked <= hd.CurrentHeroLevel && !sd.Purchased) {
					showButton = true;
					break;
				}	
			}
		}
		
		BuyAllSkillsButton.SetActive(showButton);
		return showButton;
	}
	
	// hide hero panel items that are above or below the ui panel (calculate it)
	public void HideOffscreenPanelItems() {
		
		for (int i = 0; i < HeroController.Instance.HeroPanelItems.Count; i++) {
			HeroPanelItemController hp = HeroController.Instance.HeroPanelItems[i];
			
			Bounds heroBounds = NGUIMath.CalculateAbsoluteWidgetBounds(hp.transform);
			
			if (heroBounds.center.y > 1.25f || heroBounds.center.y < -1.25f) {
				// hide it ...
				hp.gameObject.SetActive(false);
			}
			else {
				// show it!
				hp.gameObject.SetActive(true);
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Called from every tab button. UIButton.current identifies which button fired, so all tabs
	/// are hidden first and exactly one is turned back on.
	/// </summary>
	public void TabButtonSelected() {
		
		// hide all tabs, show selected one ...
		ShopTab.SetActive(false);
		InfoTab.SetActive(false);
		HelpTab.SetActive(false);
		SettingsTab.SetActive(false);
		AchievementsTab.SetActive(false);
		SocialTab.SetActive(false);
		
		if (UIButton.current == ShopButton) {
			ShopTab.SetActive(true);
		}
		else if (UIButton.current == SettingsButton) {
			SettingsTab.SetActive(true);
		}
		else if (UIButton.current == InfoButton) {
			// The info text is rebuilt each time the tab opens so the stats are current. A
			// collider is added to the label's object after the new text is set.
			InfoTextLabel.text = MakeInfoText();
			NGUITools.AddWidgetCollider(InfoTextLabel.gameObject);
			InfoTab.SetActive(true);
		}
		else if (UIButton.current == HelpButton) {
			HelpTab.SetActive(true);
		}
		else if (UIButton.current == AchievementsButton) {
			AchievementsTab.SetActive(true);
		}
		else if (UIButton.current == SocialButton) {
			SocialTab.SetActive(true);
		}
	}
	
	public void OnSFXVolumeChange() {
		// UIProgressBar.current is the slider that raised the event. Its value is both saved and
		// applied to SoundController immediately.
		PlayerPrefs.SetFloat(Constants.USER_PREF_SFX_VOLUME, UIProgressBar.current.value);
		SoundController.Instance.SFXVolume = UIProgressBar.current.value;
	}
	
	public void OnMusicVolumeChange() {
		PlayerPrefs.SetFloat(Constants.USER_PREF_MUSIC_VOLUME, UIProgressBar.current.value);
		SoundController.Instance.MusicVolume = UIProgressBar.current.value;
	}
	
	/// <summary>
	/// Stepping past 5 puts the level back to 5 without reapplying settings, so pressing at the top
	/// changes nothing.
	/// </summary>
	public void IncreaseQualityLevel() {
		currentQualityLevel++;
		if (currentQualityLevel <= 5) {
			SetQualityLevel();
		}
		else {
			currentQualityLevel = 5;
		}
	}
	
	/// <summary>
	/// Stepping below 1 puts the level back to 1 without reapplying settings.
	/// </summary>
	public void DecreaseQualityLevel() {
		currentQualityLevel--;
		if (currentQualityLevel >= 1) {
			SetQualityLevel();
		}
		else {
			currentQualityLevel = 1;
		}		
	}
	
	// 1 = low fps, 2 = poor, 3 = ok, 4 = good, 5 = great
	private void SetQualityLevel() {
		
		// Both buttons are shown first, then the case for the extreme level hides the one that
		// would leave the range.
		DecreaseQualityButton.SetActive(true);
		IncreaseQualityButton.SetActive(true);
		// Only the lowest level caps the frame rate; the others keep the platform's default.
		Application.targetFrameRate = -1;
		
		switch (currentQualityLevel) {
			case 1:
				GraphicsQualityLabel.text = "QUALITY: LOW FPS";
				// At level 1 the frame rate is capped at 10 and the decrease button is hidden.
				Application.targetFrameRate = 10;
				DecreaseQualityButton.SetActive(false);
				break;
			case 2:
				GraphicsQualityLabel.text = "QUALITY: POOR";
				break;	
			case 3:
				GraphicsQualityLabel.text = "QUALITY: OK";
				break;	
			case 4:
				GraphicsQualityLabel.text = "QUALITY: GOOD";
				break;	
			case 5:
				GraphicsQualityLabel.text = "QUALITY: GREAT";
				IncreaseQualityButton.SetActive(false);
				break;
		}
		
		PlayerPrefs.SetInt(Constants.USER_PREF_GRAPHICS_QUALITY_LEVEL, currentQualityLevel);
		
		// Unity quality indices start at 0, so level 3 ("OK") selects index 2. The second argument
		// also applies the expensive changes such as anti-aliasing.
		QualitySettings.SetQualityLevel(currentQualityLevel - 1, true);
		
		// The snow particles run only at or above the configured particle quality threshold.
		if (currentQualityLevel >= Constants.ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL) {
			SnowEffect.SetActive(true);
		}
		else {
			SnowEffect.SetActive(false);
		}
		
	}
	
	// menu UI stuff
	
	public void ShowMenu() {

		GameController.Instance.menuShowing = true;
		
		InfoTextLabel.text = MakeInfoText();

		MenuWindow.gameObject.SetActive(true);
		
		if (billerReady) {
			ResetEligibleIAPItemsOnGrid();
		}
	}
	
	public void DismissMenu() {
		MenuWindow.SetActive(false);
	}
	
	/// <summary>
	/// Builds one NGUI-formatted block of current and all-time stats. Each value is wrapped in a
	/// colour prefix from Constants and closed with "[-]".
	/// </summary>
	private string MakeInfoText() {
		string infoString = string.Empty;
		
		GameState currentGameState = DataController.Instance.CurrentGameState;
		HeroController currentHeroController = HeroController.Instance;
		
		// current stuff
		
		infoString += "CURRENT STATS:\n\n";
		
		infoString += "HIGHEST LEVEL CLEARED: " + Constants.GREEN_TEXT + currentGameState.HighestClearedLevel + "[-]\n";
		// The "#,#" format prints nothing for zero, so zero or negative values are written as "0"
		// explicitly.
		infoString += "DPS: " + Constants.GREEN_TEXT + (currentHeroController.CurrentDPS > 0 ? currentHeroController.CurrentDPS.ToString("#,#") : "0") + "[-]\n";
		infoString += "TAP DAMAGE: " + Constants.GREEN_TEXT + currentHeroController.CurrentTapDamage.ToString("#,#") + "[-]\n";
		infoString += "CURRENT GOLD: " + Constants.GOLD_TEXT + (currentGameState.CurrentGold > 0 ? currentGameState.CurrentGold.ToString("#,#") : "0") + "[-]\n";
		// Stored as fractions and shown as percentages, so 0.05 appears as "5%".
		infoString += "CRITICAL TAP CHANCE: " + Constants.GREEN_TEXT + (currentHeroController.CriticalTapChance * 100).ToString("n0") + "%[-]\n";
		infoString += "CRITICAL TAP DAMAGE: " + Constants.GREEN_TEXT + (currentHeroController.CriticalTapDamageMultipler * 100).ToString("n0") + "%[-]\n";
		
		// show our gold dropped multipler from upgrades
		double goldDroppedMultiplier = currentHeroController.GoldDroppedMultiplier;
		// factor in power of infinity IncreaseGoldDropped
		float goldDropMultBenefit = Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_GOLD_DROPPED);
		if (goldDropMultBenefit > 0f) {
			goldDroppedMultiplier *= 1 + goldDropMultBenefit;
		}
		
		// account for IncreaseGoldWhenIdle multiplier against goldDroppedMultiplier
		if (GameController.Instance.Idle) {
			float idleGoldBenefit = Util.CurrentPowerBenefitForPowerType(PowerType.IDLE_GOLD);
			goldDroppedMultiplier *= 1 + idleGoldBenefit;
		}
		
		
		infoString += "GOLD DROPPED: " + Constants.GOLD_TEXT + (goldDroppedMultiplier * 100).ToString("n0") + "%[-]\n";
		// new infinity token chance by upgrade
		if (currentGameState.TotalInfinityTokensEarned > 0) {
			float infinityTokenPercentage = Constants.BASE_TOKEN_DROP_CHANCE + Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_INFINITY_TOKEN_CHANCE);
			infoString += "INFINITY TOKEN CHANCE: " + Constants.PURPLE_TEXT + (infinityTokenPercentage * 100f).ToString("n0") + "%[-]\n";
		}
		// new infinity gem chance by upgrade
		if (currentGameState.TotalGemsFound > 0) {
			float infinityGemPercentage = Constants.BASE_GEM_DROP_CHANCE + Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_INFINITY_GEM_CHANCE);
			infoString += "INFINITY GEM CHANCE: " + Constants.PURPLE_TEXT + (infinityGemPercentage * 100f).ToString("n0") + "%[-]\n";	
		}
		
		// all-time stats
		infoString += "\nALL-TIME STATS:\n\n";
		
		infoString += "HIGHEST LEVEL CLEARED: " + Constants.GREEN_TEXT + currentGameState.HighestLevelEverCleared + "[-]\n";
		infoString += "GOLD EARNED: " + Constants.GOLD_TEXT + (currentGameState.TotalGoldEarned > 0 ? currentGameState.TotalGoldEarned.ToString("#,#") : "0") + "[-]\n";
		infoString += "MAX DPS REACHED: " + Constants.GREEN_TEXT + (currentGameState.MaxDPSEverReached > 0 ? currentGameState.MaxDPSEverReached.ToString("#,#") : "0") + "[-]\n";
		infoString += "BOSSES KILLED: " + Constants.GREEN_TEXT + currentGameState.BossesKilled + "[-]\n";
		infoString += "MONSTERS KILLED: " + Constants.GREEN_TEXT + currentGameState.MonstersKilled + "[-]\n";
		infoString += "TAPS TAPPED: " + Constants.GREEN_TEXT + currentGameState.TapsMade + "[-]\n";
		infoString += "MAX TAPS PER SECOND: " + Constants.GREEN_TEXT + currentGameState.MaxTapsPerSecond + "[-]\n";
		infoString += "MAX CRITICAL TAPS PER SECOND: " + Constants.GREEN_TEXT + currentGameState.MaxCriticalTapsPerSecond + "[-]\n";
		infoString += "HERO LEVELS BOUGHT: " + Constants.GREEN_TEXT + currentGameState.HeroLevelsBought + "[-]\n";
		infoString += "HERO SKILLS TRAINED: " + Constants.GREEN_TEXT + currentGameState.HeroSkillsBought + "[-]\n";
		if (currentGameState.TotalInfinityTokensEarned > 0) {
			infoString += "INFINITY TOKENS EARNED: " + Constants.PURPLE_TEXT + currentGameState.TotalInfinityTokensEarned.MegaFormat() + "[-]\n";
		}
		if (currentGameState.TotalGemsFound > 0) {
			infoString += "INFINITY GEMS FOUND: " + Constants.PURPLE_TEXT + currentGameState.TotalGemsFound.MegaFormat() + "[-]\n";
		}	
		return infoString;
	}
	
	/// <summary>
	/// Inverts the mode, persists it as 1 or 0 for Start to restore, and updates the icons.
	/// </summary>
	public void ToggleAutoAdvanceMode() {
		AutoAdvanceMode = !AutoAdvanceMode;
		
		PlayerPrefs.SetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, AutoAdvanceMode ? 1 : 0);
		
		SetAutoAdvanceButtonState();
	}
	
	/// <summary>
	/// Exactly one of the two icons is active: fast-forward when auto-advance is on, paused when it
	/// is off.
	/// </summary>
	public void SetAutoAdvanceButtonState() {
		// set the sprite
		FFIcon.SetActive(AutoAdvanceMode);
		PausedIcon.SetActive(!AutoAdvanceMode);
	}
	
	public void BuyAllSkillsButtonPressed() {
		HeroController.Instance.BuyAllPurchaseableSkills();
	}
	
	/// <summary>
	/// Any value outside the cycle, such as 5 set in the Inspector, is left unchanged and shown as
	/// "X5".
	/// </summary>
	public void PowerLevelButtonPressed() {
		if (NumberOfLevelsToBuy == 1) {
			NumberOfLevelsToBuy = 10;
		}
		else if (NumberOfLevelsToBuy == 10) {
			NumberOfLevelsToBuy = 25;
		}
		else if (NumberOfLevelsToBuy == 25) {
			NumberOfLevelsToBuy = 100;
		}
		else if (NumberOfLevelsToBuy == 100) {
			NumberOfLevelsToBuy = int.MaxValue;
		}
		else if (NumberOfLevelsToBuy == int.MaxValue) {
			NumberOfLevelsToBuy = 1;
		}
		
		// int.MaxValue serves as the "buy as many as possible" choice and is labelled "MAX".
		LevelsToBuyLabel.text = NumberOfLevelsToBuy == int.MaxValue ? "MAX" : ("X" + NumberOfLevelsToBuy);
	}
	
	// open the reddit page
	public void LaunchReddit() {
		Flurry.LogEvent("REDDIT_OPENED");
		
		Application.ExternalEval("window.open('http://www.reddit.com/r/TapTapInfinity/','Tap Tap Infinity')");
	}
	
	// IAP STUFF BELOW HERE
	
	public void SetIAPDescription(PurchasableItem item) {
		
		string s = string.Empty;
		
		if (item.Id == Constants.IAP_10_TOKENS) {
			s = DescriptionForInfinityTokensPurchase(10);
		}
		else if (item.Id == Constants.IAP_50_TOKENS) {
			s = DescriptionForInfinityTokensPurchase(50);
		}
		else if (item.Id == Constants.IAP_150_TOKENS) {
			s = DescriptionForInfinityTokensPurchase(150);
		}
		else if (item.Id == Constants.IAP_500_TOKENS) {
			s = DescriptionForInfinityTokensPurchase(500);
		}
		else if (item.Id == Constants.IAP_5_PERCENT_TOKENS) {
			s = DescriptionForPercentageInfinityTokensPurchase(0.05);
		}
		else if (item.Id == Constants.IAP_20_PERCENT_TOKENS) {
			s = DescriptionForPercentageInfinityTokensPurchase(0.2);
		}
		else if (item.Id == Constants.IAP_50_PERCENT_TOKENS) {
			s = DescriptionForPercentageInfinityTokensPurchase(0.5);
		}
		else if (item.Id == Constants.IAP_POWER_PACK) {
			s = Constants.PURPLE_TEXT + "POWER PACK:[-] UNLOCKS HERO MULTI-LEVEL BUYING, THE BUY ALL SKILLS BUTTON AND AUTO-ADVANCE MODE. IF YOU HAVE THE DPS, AUTO LEVEL UP, EVEN WHEN NOT PLAYING!";
		}
		else if (item.Id == Constants.IAP_RESTORE_TRANSACTIONS) {
			s = "SELECT THE \"RESTORE\" BUTTON TO RESTORE ANY PREVIOUS NON-CONSUMABLE IN APP PURCHASES." ;
		}
		else {
			Debug.LogWarning(string.Empty);
		}
		
		IAPDescriptionLabel.text = s;
	}
	
	private string DescriptionForInfinityTokensPurchase(int tokens) {
		return Constants.PURPLE_TEXT + tokens + " INFINITY TOKENS:[-] EACH TOKEN BOOSTS DPS BY +10% AND CAN BE USED TO BUY POWERS OF INFINITY FROM THE GUARDIANS.";
	}
	
	/// <summary>
	/// The percentage is shown whole and applied to lifetime tokens. For example, 0.2 with 1,500
	/// tokens earned reads "20% MORE TOKENS" and "ADD 300".
	/// </summary>
	private string DescriptionForPercentageInfinityTokensPurchase(double percentage) {
		return Constants.PURPLE_TEXT + (percentage * 100).ToString("n0") + "% MORE TOKENS:[-] IMMEDIATELY GRANTS " +  (percentage * 100).ToString("n0") + "% OF YOUR LIFETIME INFINITY TOKENS EARNED. ADD " + Constants.PURPLE_TEXT + (DataController.Instance.CurrentGameState.TotalInfinityTokensEarned * percentage).MegaFormat() + "[-] ACTIVE TOKENS.";
	}

	/// <summary>
	/// Shared by purchase and restore paths. It removes ads, marks the pack owned, shows its
	/// buttons and turns auto-advance on by default.
	/// </summary>
	public void PowerPackUnlock(bool showDialog) {
		GameController.Instance.RemoveAds();
		
		DataController.Instance.CurrentGameState.PowerPackPurchased = true;
		ShowPowerPackButtons(true);
		
		// default auto advance mode = ON;
		AutoAdvanceMode = true;
		PlayerPrefs.SetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1);
		
		// show the tapity dialog ...
		if (showDialog) {
			// During the explanatory dialog, cinematic mode is on and passive DPS is paused.
			// GameController.EnablePassiveDPS is handed to the dialog so passive DPS can be turned
			// back on from there.
			GameController.Instance.CinematicMode = true;
			GameController.Instance.AllowPassiveDPS = false;
			
			NotificationController.Instance.SpawnSyravelDialog(new string[] {
				"MAGNIFICENT! YOU'VE UNLOCKED THE POWER PACK!",
				"SEE THAT NEW X1 BUTTON ABOVE THE HEROES?",
				"NOW YOU CAN TAP ON THAT TO SELECT HOW MANY HERO LEVELS TO BUY AT ONCE.",
				"OH, AND THE DOUBLE ARROW BUTTON THAT'S JUST APPEARED AT THE TOP RIGHT?",
				"AUTO-ADVANCE MODE! NOW WHEN YOU'VE CLEARED A LEVEL YOU'LL JUMP TO THE NEXT ONE.",
				"FAIL A LEVEL? YOU'LL RETURN TO THE PREVIOUS ONE WITH AUTO-ADVANCE TURNED OFF.",
				"SPLENDID! WELL, BACK AT THOSE MONSTERS!"
			}, 0, GameController.Instance.EnablePassiveDPS);
		}
	}
	
	// ios restore transactions button
	public void ManualRestoreTransactions() {
		
		Flurry.LogEvent("IOS_IAP_RESTORE");
		
		// restore non-consumable purchases ...
		Debug.Log("manual restore transactions");
		// Restore results arrive asynchronously through onTransactionsRestored.
		Unibiller.restoreTransactions();
	}
	
	// unibill stuff below here
	
	private void InitializeIAP() {
		Unibiller.onBillerReady += 			onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += 	onCancelled;
		Unibiller.onPurchaseFailed += 		onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += 	onDeferred;
		Unibiller.onDownloadProgressedEvent += 		(PurchasableItem item, int progress) => { Debug.Log(item.name + " " + progress); };
		Unibiller.onDownloadFailedEvent += 		(PurchasableItem arg1, string arg2) => { Debug.LogError(arg2); };
		Unibiller.onDownloadCompletedEventString += 		(PurchasableItem obj, string dir) => { Debug.Log("Completed download: " + obj.name); };
		Unibiller.Initialise();
	}
	
	// IAP listeners below here!
	void onBillerReady (UnibillState state) {
		Debug.Log ("onBillerReady:" + state);
		
		if (DataController.Instance.debugMode && DataController.Instance.resetSaveGame) {
			Debug.LogWarning("clearing Unibill transactions");
			Unibiller.clearTransactions();
		}
		
		if (state == UnibillState.SUCCESS || state == UnibillState.SUCCESS_WITH_ERRORS) {
			// set up the shop with the items!
			LoadingIAPLabel.gameObject.SetActive(false);
			ResetEligibleIAPItemsOnGrid();
			
			billerReady = true;
			
		} else {
			LoadingIAPLabel.text = "UNABLE TO LOAD IN APP PURCHASES AT THIS TIME :(";
			
			Flurry.LogEvent("FAILED_TO_INIT_IAP");
		}
	}
	
	/// <summary>
	/// Rebuilds the shop grid from scratch. Existing children are destroyed immediately, walking
	/// backwards, so the grid no longer holds them when new items are added and repositioned in the
	/// same frame.
	/// </summary>
	public void ResetEligibleIAPItemsOnGrid() {
		List<Transform> childList = IAPGrid.GetChildList();
		
		for (int i = childList.Count - 1; i >= 0; i--) {
			Transform childXForm = childList[i];
			
			DestroyImmediate(childXForm.gameObject);
		}
		
		// add power pack item
		foreach(PurchasableItem item in Unibiller.AllNonConsumablePurchasableItems) {
			
			// only add non-consumables we haven't purchased yet :)
			if (item.Id == Constants.IAP_POWER_PACK && !DataController.Instance.CurrentGameState.PowerPackPurchased) {
			
				GameObject itemObj = NGUITools.AddChild(IAPGrid.gameObject, IAPItemPrefab);
			
				IAPItemController itemController = itemObj.GetComponent<IAPItemController>();
				itemController.InitWithPurchaseableItem(item);
		
				// set the name to force sort order!
				itemObj.name = "0 " + item.Id;
			}
		}
		
		// add gem and token purchase items
		double tokensEarned = DataController.Instance.CurrentGameState.TotalInfinityTokensEarned;
		
		foreach(PurchasableItem item in Unibiller.AllConsumablePurchasableItems) {
			
			// percentage infinity considerations
			if ((item.Id == Constants.IAP_5_PERCENT_TOKENS || item.Id == Constants.IAP_20_PERCENT_TOKENS || item.Id == Constants.IAP_50_PERCENT_TOKENS) && tokensEarned < 500) {
				continue;
			}
			
			GameObject itemObj = NGUITools.AddChild(IAPGrid.gameObject, IAPItemPrefab);
			
			IAPItemController itemController = itemObj.GetComponent<IAPItemController>();
			itemController.InitWithPurchaseableItem(item);
			
			// The numeric prefixes 1 to 7 order the consumables after the power pack's 0. An
			// unlisted id keeps the name NGUITools gave it.
			if (item.Id == Constants.IAP_10_TOKENS) {
				itemObj.name = "1 " + item.Id;	
			}
			else if (item.Id == Constants.IAP_50_TOKENS) {
				itemObj.name = "2 " + item.Id;
			}
			else if (item.Id == Constants.IAP_150_TOKENS) {
				itemObj.name = "3 " + item.Id;
			}
			else if (item.Id == Constants.IAP_500_TOKENS) {
				itemObj.name = "4 " + item.Id;
			}
			else if (item.Id == Constants.IAP_5_PERCENT_TOKENS) {
				itemObj.name = "5 " + item.Id;
			}
			else if (item.Id == Constants.IAP_20_PERCENT_TOKENS) {
				itemObj.name = "6 " + item.Id;
			}
			else if (item.Id == Constants.IAP_50_PERCENT_TOKENS) {
				itemObj.name = "7 " + item.Id;
			}
		}
		
		// Lays out the freshly added children in the order given by their names.
		IAPGrid.Reposition();
	}
	
	/// <summary>
	/// Only the power pack is restored. It is skipped if it is already owned locally or if the
	/// biller reports zero purchases of it. Any other non-consumable id just logs a warning.
	/// </summary>
	void onTransactionsRestored (bool success) {
		foreach(PurchasableItem item in 
			Unibiller.AllNonConsumablePurchasableItems) {
			if (item.Id == Constants.IAP_POWER_PACK) {
				if (!DataController.Instance.CurrentGameState.PowerPackPurchased && Unibiller.GetPurchaseCount(Constants.IAP_POWER_PACK) > 0) {
					Debug.Log("restored IAP: " + item.Id);
				
					DataController.Instance.CurrentGameState.PowerPackPurchased = true;
					ShowPowerPackButtons(true);
					
					AutoAdvanceMode = true;
					PlayerPrefs.SetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1);
					
					// notify the gameplayer he did well!
					NotificationController.Instance.SpawnGenericDialog("RESTORED IN APP PURCHASE", "THE POWER PACK IAP HAS BEEN SUCCESSFULLY RESTORED.", "GREAT!", null, DismissMenu, null, Instance.MenuUI);
				}
			}
			else {
				Debug.LogWarning("restored an IAP id that's not mapped in onTransactionsRestored() " + item.Id);
			}
		}
	} 
	
	/// <summary>
	/// Logs the purchase, grants its reward by item id, then resets the description, removes ads,
	/// rebuilds the grid, closes the menu and saves, so the reward persists at once.
	/// </summary>
	void onPurchased (PurchaseEvent e) {
		Debug.Log ("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + e.Receipt);
		Debug.Log (String.Format("{0} has now been purchased {1} times.",
		                         e.PurchasedItem.name,
								 Unibiller.GetPurchaseCount(e.PurchasedItem)));
		
		Flurry.LogEvent("IAP_PURCHASED", new Dictionary<string, string> { { "Item" , e.PurchasedItem.Id } });
		
		if (e.PurchasedItem.Id == Constants.IAP_10_TOKENS || e.PurchasedItem.Id == Constants.IAP_50_TOKENS || e.PurchasedItem.Id == Constants.IAP_150_TOKENS || e.PurchasedItem.Id == Constants.IAP_500_TOKENS) {
			
			// only thank players who have already earned or spent tokens
			if (DataController.Instance.CurrentGameState.InactiveInfinityTokens == 0f && DataController.Instance.CurrentGameState.ActiveInfinityTokens == 0f && DataController.Instance.CurrentGameState.TotalInfinityTokensEarned == 0f && DataController.Instance.CurrentGameState.TimesGoneInfinite == 0) {
			}
			else {
			
				// token purchase
				NotificationController.Instance.SpawnSyravelDialog(new string[] {
					"AH THAT'S THE STUFF! THANK YOU FOR SUPPORTING THE GAME.", 
					"ENJOY YOUR " + e.PurchasedItem.description + " !"
				}, 0, null);
			
			}
			
			if (e.PurchasedItem.Id == Constants.IAP_10_TOKENS) {
				GameController.Instance.UpdateInfinityTokens(10,0);
			}
			else if (e.PurchasedItem.Id == Constants.IAP_50_TOKENS) {
				GameController.Instance.UpdateInfinityTokens(50,0);
			} 
			else if (e.PurchasedItem.Id == Constants.IAP_150_TOKENS) {
				GameController.Instance.UpdateInfinityTokens(150,0);
			}
			else if (e.PurchasedItem.Id == Constants.IAP_500_TOKENS) {
				GameController.Instance.UpdateInfinityTokens(500,0);
			}
			
		}
		else if (e.PurchasedItem.Id == Constants.IAP_POWER_PACK) {
			PowerPackUnlock(true);
		}
		else if (e.PurchasedItem.Id == Constants.IAP_5_PERCENT_TOKENS || e.PurchasedItem.Id == Constants.IAP_20_PERCENT_TOKENS || e.PurchasedItem.Id == Constants.IAP_50_PERCENT_TOKENS) {
			
			// get percentage
			double percentage = 0;
			double tokensEarned = DataController.Instance.CurrentGameState.TotalInfinityTokensEarned;
			
			if (e.PurchasedItem.Id == Constants.IAP_5_PERCENT_TOKENS) {
				percentage = 0.05 * tokensEarned;
			}
			else if (e.PurchasedItem.Id == Constants.IAP_20_PERCENT_TOKENS) {
				percentage = 0.20 * tokensEarned;
			}
			else if (e.PurchasedItem.Id == Constants.IAP_50_PERCENT_TOKENS) {
				percentage = 0.50 * tokensEarned;
			}
			
			// round up!
			percentage = Math.Ceiling(percentage);
			
			GameController.Instance.UpdateInfinityTokens(percentage,0);
			NotificationController.Instance.SpawnSyravelDialog(new string[] {"SPLENDID! YOU'RE GOING TO NEED BIGGER POCKETS! " + Constants.PURPLE_TEXT + percentage.MegaFormat() + " INFINITY TOKENS[-] ADDED."}, 0, null);
			
		}
		else {
			Debug.LogWarning("IAP ID not mapped to reward!" + e.PurchasedItem.Id);
		}
		
		IAPDescriptionLabel.text 		= defaultIAPLabelText;
		GameController.Instance.RemoveAds();
		// Rebuilding here drops the power pack once it is bought, and reveals the percentage packs
		// if this purchase pushed lifetime tokens to 500 or more.
		ResetEligibleIAPItemsOnGrid();
		
		DismissMenu();
		
		DataController.Instance.SaveGame();
	}
	
	/// <summary>
	/// Cancellation, deferral and failure only log and send analytics. No game state or UI is
	/// changed.
	/// </summary>
	void onCancelled (PurchasableItem item) {
		Debug.Log ("Purchase cancelled: " + item.Id);
		
		Flurry.LogEvent("IAP_PURCHASE_CANCELLED", new Dictionary<string, string> { { "Item" , item.Id } });
	}
	
	void onDeferred (PurchasableItem item) {
		Debug.Log ("Purchase deferred blud: " + item.Id);
		
		Flurry.LogEvent("IAP_DEFERRED_PURCHASE");
	}
	
	void onFailed (PurchasableItem item) {
		Debug.Log ("Purchase failed: " + item.Id);
		
		Flurry.LogEvent("IAP_FAILED_PURCHASE", new Dictionary<string, string> { { "Item" , item.Id } });
	}
}
