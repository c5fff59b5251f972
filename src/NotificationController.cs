/*
 * Shows the game's on-screen messages: floating labels, dialogs, achievement banners, the
 * release-notes overlay and the black fade used when changing levels. Each Spawn method
 * instantiates a prefab, parents it under NotificationUI (banners anchor to TopUI instead) and
 * hands the text to that prefab's own controller. A single instance survives scene loads and is
 * reached through Instance. Achievement banners share one timestamp field so that several arriving
 * together are queued a few seconds apart. Level changes are a pair of calls: LevelSelected fades
 * to black when needed, and LevelLoaded fades back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake to the first instance created; other scripts call the Spawn methods
	/// through it.
	/// </summary>
	public static NotificationController Instance;

	public GameObject NotificationLabelPrefab;
	public GameObject DialogPrefab;
	public GameObject BannerPrefab;
	public GameObject InfoOverlayPrefab;
	public Transform TopUI;
	public Transform NotificationUI;
    public UISprite BlackoutSprite;
    public TweenAlpha BlackoutTweenAlpha;

	/// <summary>
	/// Time at which the most recently queued achievement banner appears, which can lie in the
	/// future while banners are waiting; MinValue lets the first banner show at once.
	/// </summary>
	System.DateTime lastSpawnedAchievementTime = System.DateTime.MinValue;

	/// <summary>
	/// The first instance is kept across scene loads and any later copy destroys itself, so
	/// Instance always points at the surviving object.
	/// </summary>
	void Awake()
	{
		if(Instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		}
		else if(Instance != this)
		{
			Destroy (this.gameObject);
		}
	}

    /// <summary>
    /// Shown in the release-notes title and stored in PlayerPrefs as the last version whose notes
    /// were seen.
    /// </summary>
    public static string appVersionString = "V0.6.11";

    /// <summary>
    /// Returns true when the "what's new" overlay was spawned: on the first run after
    /// appVersionString changes, or always when forceShow is set.
    /// </summary>
    public bool ShowUpdateNotes(bool forceShow)
    {
        string title = "UPDATED TO " + NotificationController.appVersionString + "!";
        string notes = Constants.GREEN_TEXT + "v0.6.11[-] Updated save game code to fix missing save games on web and to sync better to mobile devices. Fix for ad overlaying level select." +
        "\n\n" + Constants.GREEN_TEXT + "v0.6.9[-] Adapted UI for web version." +
        "\n\n" + Constants.GREEN_TEXT + "v0.6.8[-] Stopped accidental taps on hero panels breaking Idle Mode. Fix for very large numbers not displaying." +
        "\n\n" + Constants.GREEN_TEXT + "v0.6.7[-] More performance optimizations." +
        "\n\n" + Constants.GREEN_TEXT + "v0.6.6[-] Now with new scenery every 10 levels! Also adds new Achievements, shows the area name when switching levels and (yet more) optimizations for lag when using hero multi-level buttons." +
		"\n\n" + Constants.GREEN_TEXT + "v0.6.2[-] Adds a new Guardian Power *JEWELED* increases the drop chance of Infinity Gems." +
        "\n\n" + Constants.GREEN_TEXT + "v0.6.0[-] INFINITY GEMS! These can drop from level 105+ bosses, higher level bosses can drop a lot more. Each gem gives a +1% DPS bonus for the boss that dropped the gem and, like Infinity Tokens, the effect persists when you Go Infinite." +
        "\n\n" + Constants.GREEN_TEXT + "v0.5.2[-] Coin labels and screen shake can now be turned off in the Settings menu." +
		"\n\n" + Constants.GREEN_TEXT + "v0.5.0[-] CLOUD SAVES! Adds the ability to save your game to the cloud ... and login from another device to download it - look in the Settings Menu. Also updated: It's snowing! Look for Missy Claus bringing extra gold for the holiday season." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.12[-] Updated Info to use the Guardian Powers when calculating +% Gold earned. Bug fix for instant level progression when coming back into the app with auto-advance enabled." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.9[-] Easier to read coin labels, bug fixes for idle Guardian powers. Also adds +% Infinity Token In App Purchases for late-game players, these are hidden until over 500 Infinity Tokens earned." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.6[-] Three new Guardian Powers! Now you can earn more Gold or do more DPS while Idle (game closed or 30 seconds without tapping), or have a chance for monsters to drop 10 times as much gold as normal." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.5[-] Smarter offline earning window now shows how many monsters/levels/bosses you've cleared. Tweaked game balance to make hero levels <1000 cheaper." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.3[-] Auto-advance will now only work if toggled on when app is closed, hero level cost increased at higher levels." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.2[-] Game balance changes, POWER PACK now includes a buy-all-skills button, can instantly hire a level to level 10/25 etc." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.1[-] Added MAX level buy option to the POWER PACK. Improved save game protection." +
		"\n\n" + Constants.GREEN_TEXT + "v0.4.0[-] The Shop now sells the POWER PACK. Purchasing this will unlock the hero multi-level button as well as the auto-advance mode. Now you can buy x10/x25/x100 hero levels at a time. The auto-advance mode will automatically move you to the next level when you clear one and works while playing AND while the app is closed!" +
		"\n\n" + Constants.GREEN_TEXT + "v0.3.0[-] By popular request(!) - The shop now sells Infinity Tokens, any purchase will also remove ads. Also updated: Train Heroes Guardian Power has been changed to work as expected." +
		"\n\n" + Constants.GREEN_TEXT + "v0.2.4[-] DPS achievements for leveling up a single hero. Also improves performance while scrolling the heroes and adds a 'battery saver' quality option that will reduce frame-rate." +
		"\n\n" + Constants.GREEN_TEXT + "v0.2.3[-] New Tips system when game starts, larger hero buttons, new Treant monsters and new tap damage achievements for going infinite." +
		"\n\n" + Constants.GREEN_TEXT + "v0.2.0[-] THE GUARDIANS OF INFINITY: Now after you've 'Gone Infinite' tap the Infinity Token to go to the Edge Of Infinity where the Guardians will trade your Infinity Tokens for awesome powers." +
		"\n\n" + Constants.GREEN_TEXT + "v0.1.5[-] Updated logic to protect save games." +
		"\n\n" + Constants.GREEN_TEXT + "v0.1.3[-] Infinity Tokens now become increasingly more likely to drop if you don't get any from a boss." +
		"\n\n" + Constants.GREEN_TEXT + "v0.1.2[-] Adds support for even larger numbers." +
		"\n\n" + Constants.GREEN_TEXT + "v0.1.0[-] INITIAL RELEASE VERSION, HAVE FUN PLAYING!";

		// Defaults to null, so a fresh install never matches appVersionString and sees the notes
		// once.
		string lastVersionSeen = PlayerPrefs.GetString (Constants.USER_PREF_LAST_APP_RELEASE_NOTES_VERSION_SEEN, null);
        // The new version is stored before the comparison, so the notes appear only once per
        // version unless forceShow is passed.
        PlayerPrefs.SetString(Constants.USER_PREF_LAST_APP_RELEASE_NOTES_VERSION_SEEN, NotificationController.appVersionString);
		
		if (lastVersionSeen != appVersionString || forceShow)
		{
            SpawnFancyDialog(title, "WHAT'S NEW?", notes);
			return true;
		}
        return false;
	}

    /// <summary>
    /// Builds the overlay under NotificationUI; only the body text is upper-cased, while title and
    /// subtitle are passed as given.
    /// </summary>
    public void SpawnFancyDialog(string title, string subtitle, string text)
    {
        GameObject overlayGameObject = Instantiate(InfoOverlayPrefab) as GameObject;
        // Assigning transform.parent keeps the world scale, so localScale is reset afterwards to
        // undo any scaling inherited from NotificationUI.
        overlayGameObject.transform.parent = NotificationUI;
        overlayGameObject.transform.localScale = Vector3.one;
        InfoOverlayController overlayController = overlayGameObject.GetComponent<InfoOverlayController>();
        overlayController.InitWithText(title, subtitle, text.ToUpper());
    }

    /// <summary>
    /// Loads the dialog prefab from Resources on every call and attaches it to whatever transform
    /// the caller passes, rather than to NotificationUI; labels and callbacks go straight to
    /// GenericDialogController.
    /// </summary>
    public void SpawnGenericDialog(string title, string text, string acceptButtonLabelText, string declineButtonLabelText, System.Action acceptCallback, System.Action declineCallback, Transform parentTransform)
    {
        GameObject d = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Generic Dialog")) as GameObject;
        d.transform.parent = parentTransform;
        d.transform.localScale = Vector3.one;

        GenericDialogController controller = d.GetComponent<GenericDialogController>();
        controller.InitWithDetails(title, text, acceptButtonLabelText, declineButtonLabelText, acceptCallback, declineCallback);
    }

	/// <summary>
	/// Spawns a text label such as the level name; anchoring it to NotificationUI keeps it
	/// positioned relative to that panel at any screen size.
	/// </summary>
	public void SpawnNotification(string message)
	{
		GameObject n = Instantiate (NotificationLabelPrefab) as GameObject;
		n.transform.parent = NotificationUI;
		n.GetComponent<UILabel> ().text = message;
		n.GetComponent<UIWidget> ().SetAnchor (this.NotificationUI.gameObject);
	}

	/// <summary>
	/// Builds the dialog without showing it: the window and its background button are anchored on
	/// all four sides to NotificationUI, then the public overload fills it in.
	/// </summary>
	DialogController SpawnSyravelDialog(string[] strings)
	{

		GameObject d = Instantiate (DialogPrefab) as GameObject;
		d.transform.parent = NotificationUI;
		d.transform.localScale = new Vector3(1f,1f,1f);
		d.transform.localPosition = Vector3.zero;
		

		DialogController controller = d.GetComponent<DialogController> ();
		controller.Window.leftAnchor.target = NotificationUI;
		controller.Window.rightAnchor.target = NotificationUI;
		controller.Window.topAnchor.target = NotificationUI;
		controller.Window.bottomAnchor.target = NotificationUI;
		
		controller.BackgroundButtonSprite.leftAnchor.target = NotificationUI;
		controller.BackgroundButtonSprite.rightAnchor.target = NotificationUI;
		controller.BackgroundButtonSprite.topAnchor.target = NotificationUI;
		controller.BackgroundButtonSprite.bottomAnchor.target = NotificationUI;
		return controller;
	}

	/// <summary>
	/// Queues banners at least spawnTime seconds apart. Example: calls at t=0, t=1 and t=1.5 give
	/// delays of 0, 3 (slot moves to t=4) and 6.5 (slot moves to t=8).
	/// </summary>
	public void SpawnAchievementBanner(AchievementDetails details)
	{
		float time = 0;
		int spawnTime = 4;
		// When the previous slot ended more than four seconds ago, the banner shows at once and
		// the slot restarts from now.
		if ((System.DateTime.Now - lastSpawnedAchievementTime).TotalSeconds > spawnTime)
		{
			lastSpawnedAchievementTime = System.DateTime.Now;
			StartCoroutine (DelayedSpawnAchievementBanner (details, time));
		}
		else
		{
			// Otherwise the banner takes the next slot, four seconds after the last queued one,
			// and its delay is the time left until then.
			lastSpawnedAchievementTime = lastSpawnedAchievementTime.Add(new System.TimeSpan(0, 0, spawnTime));
			time = (float)(lastSpawnedAchievementTime - System.DateTime.Now).TotalSeconds;
			StartCoroutine (DelayedSpawnAchievementBanner (details, time));
		}
	}

	/// <summary>
	/// Waits for the delay worked out by SpawnAchievementBanner, then builds the banner and copies
	/// the achievement's name, description and benefit into its labels.
	/// </summary>
	IEnumerator DelayedSpawnAchievementBanner(AchievementDetails details, float delayTime)
	{
		yield return new WaitForSeconds (delayTime);

		GameObject banner = Instantiate (BannerPrefab) as GameObject;
		banner.transform.parent = NotificationUI;
		banner.transform.localScale = new Vector3(1f,1f,1f);
		banner.transform.localPosition = Vector3.zero;
		AchievementBannerController controller = banner.GetComponent<AchievementBannerController> ();
		controller.AchievementName.text = details.AchievementName;
		controller.AchievementDescription.text = details.AchievementDescription;
		controller.AchievementBenefit.text = details.AchievementBenefitDescription;
		// Unlike the other notifications, the banner sprite is stretched to TopUI.
		controller.BannerSprite.leftAnchor.target = TopUI;
		controller.BannerSprite.rightAnchor.target = TopUI;
		controller.BannerSprite.topAnchor.target = TopUI;
		controller.BannerSprite.bottomAnchor.target = TopUI;
	}

	/// <summary>
	/// Public entry point: builds the dialog through the private overload, then passes the strings
	/// and callback to DialogController to display.
	/// </summary>
	public void SpawnSyravelDialog(string[] strings, int heroNumber, System.Action callback)
	{
		if (heroNumber != -1)
		{
			heroNumber = 1;
		}

		DialogController controller = SpawnSyravelDialog (strings);
		controller.ShowWithStringsAndHeroNumber (strings, heroNumber, callback);
	}

	/// <summary>
	/// Shows the level name and returns how many seconds the caller should wait before switching
	/// level. A blackout is played only for boss levels or jumps of more than one level.
	/// </summary>
	public float LevelSelected(int newLevel)
	{
		// The infinity level has its own caption instead of a name from LevelSelectController.
		if (newLevel == Constants.INFINITY_LEVEL)
		{
			SpawnNotification("TO THE EDGE\nOF INFINITY!");
		}
		else
		{
			SpawnNotification(LevelSelectController.Instance.NameForLevel(newLevel) + "\nLEVEL " + newLevel);
		}

		GameState state = DataController.Instance.CurrentGameState;
		// A blackout is used whenever the destination or the current level is a boss level.
		if (Util.LevelIsABossLevel(newLevel) || Util.LevelIsABossLevel(state.CurrentLevel))
		{
			return Blackout();
		}
		else
		{
			// Moving from level 5 to 4, 5 or 6 skips the blackout; moving from 5 to 8 triggers it.
			if (!(newLevel == state.CurrentLevel || newLevel == state.CurrentLevel-1 || newLevel == state.CurrentLevel+1))
			{
				return Blackout ();
			}
		}

		// No fade runs on this path, but the returned wait is still the fade duration plus 0.25
		// seconds.
		return BlackoutTweenAlpha.duration + 0.25f;
	}

    /// <summary>
    /// Enables the black sprite and fades it in; the returned tween duration tells the caller when
    /// the screen is fully dark.
    /// </summary>
    public float Blackout()
    {
        BlackoutSprite.gameObject.SetActive(true);
        BlackoutTweenAlpha.PlayForward();
        return BlackoutTweenAlpha.duration;
    }

    /// <summary>
    /// Plays the fade started by Blackout in reverse to reveal the new level.
    /// </summary>
    public void LevelLoaded()
    {
        BlackoutTweenAlpha.PlayReverse();
    }
}
