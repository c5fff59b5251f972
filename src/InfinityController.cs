/*
 * Runs the infinity screen: a separate scene viewed through its own camera, where guardians stand
 * at 90° steps and the side grid lists the facing guardian's powers instead of heroes. The token
 * button either shows an information window or starts a coroutine that saves the current level,
 * clears monsters and coins, loads the scenery, swaps cameras and UI, and on the first visit tours
 * the guardians. Returning restores the saved level and hero panel. Going infinite moves inactive
 * tokens to active and resets level, gold and heroes. Turning is done by a rotation tween, and
 * guardian selection stays locked until the tween finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfinityController : MonoBehaviour 
{
	
	/// <summary>
	/// Set by the first instance to wake; later duplicates destroy themselves.
	/// </summary>
	public static InfinityController Instance;
	
	public GameObject InfinityTokenWindow;
	public GameObject BottomGameUI;
	
	public GameObject PowerPanelItemPrefab;
	public GameObject MonsterForLevelHolder;
	public UIGrid SideGrid;
	public UISprite SideGridSpacerSprite;
	
	public GameObject GuardianUI;
	
	public UIButton InfinityTokenButton;
	public UIPanel InfinityPanel;
	public UILabel InfinityWindowText;
	public UIButton GoInfiniteButton;
	public UIButton ReturnToGameButton;
	public UIButton ConfirmGoInfiniteButton;
	public UIButton CancelGoInfiniteButton;
	
	public UILabel GoldLabel;
	
	public UILabel GuardianNameLabel;
	public UILabel GuardianTitleLabel;

	/// <summary>
	/// True while the infinity scene is up. It decides whether the token and return buttons act on
	/// the scene or only on the window.
	/// </summary>
	public bool AtInfinity;
	
	/// <summary>
	/// Saved on entering the scene and reselected by ReturnToGame.
	/// </summary>
	private int levelBeforeInfinity;
	private float targetRotation;
	private TweenRotation sceneTweenRotation;
	private Transform sceneTransform;
	
	private List<PowerPanelItemController> powerPanelItems;
	
	private int currentGuardianSelected;
	/// <summary>
	/// Cleared when a turn starts and set again by UnlockGuardianSelectButtons, so select taps
	/// during a turn are ignored.
	/// </summary>
	private bool guardianSelectAllowed = true;
	
	void Awake() 
	{
		if (Instance == null) 
		{  
			DontDestroyOnLoad(gameObject);
			Instance = this;  
		} 
		else if(Instance != this) 
		{  
			Destroy(gameObject);
		}
	}
	
	void Start () 
	{
		InfinityPanel.gameObject.SetActive(false);
	}
	
	void Update()
	{
		// Escape acts only while a menu is flagged as showing, and it clears that flag even when
		// the open menu is not the token window.
		if(Input.GetKeyDown(KeyCode.Escape) && GameController.Instance.menuShowing)
		{	
			if(InfinityTokenWindow.activeInHierarchy)
			{
				DismissInfinityTokenWindow();
			}
			GameController.Instance.menuShowing = false;	
		}
	}
	
	public void AddGuardianPowers()
	{
		// Items already in the grid are not removed here; RotateScene clears them before each
		// turn.
		powerPanelItems = new List<PowerPanelItemController>();
		
		int index = 1;
		
		foreach(PowerDetails power in DataController.Instance.CurrentGameState.Guardians[currentGuardianSelected].Powers)
		{
			PowerPanelItemController powerPanelItem = NGUITools.AddChild(SideGrid.gameObject, PowerPanelItemPrefab).GetComponent<PowerPanelItemController>();
			powerPanelItem.InitWithPowerDetails(power);
			// The index prefix starts at 1 and is zero-padded: the first power is named "0001"
			// followed by its name.
			powerPanelItem.transform.name = index.ToString("d4") + power.PowerName;
			index++;
			powerPanelItems.Add(powerPanelItem);
		}
		
		SpringPanel springPanel = SideGrid.transform.parent.GetComponent<SpringPanel>();
		if(springPanel != null)
		{
			// Disabling the parent's SpringPanel stops any scroll animation still moving the
			// panel.
			springPanel.enabled = false;
		}
		
		SideGrid.cellHeight = Constants.SIDE_GRID_POWER_CELL_SIZE;
		UpdateSpacerSprite();
		SideGrid.Reposition();	
		ResetSidePanelAnchors();
	}
	
	public void RemoveAllSidePanelItems()
	{	
		// The list is null until the first AddGuardianPowers, so nothing is removed before then.
		if (powerPanelItems != null)
		{	
			powerPanelItems.Clear();
			
			List<Transform> children = SideGrid.GetChildList();
			foreach(Transform child in children)
			{
				// The spacer sprite is kept; only power items are destroyed.
				if(child.gameObject != SideGridSpacerSprite.gameObject)
				{
					DestroyImmediate(child.gameObject);
				}
			}
				
			SideGrid.Reposition();
			ResetSidePanelAnchors();
		}
	}
	
	public void ResetSidePanelAnchors()
	{
		SideGrid.transform.parent.GetComponent<UIPanel>().ResetAnchors();
		SideGrid.GetComponent<UIWidget>().ResetAnchors();
	}
	
	public void InfinityTokenButtonPressed()
	{
		// The window opens when already at infinity, or when there are no active tokens and the
		// button has never been pressed. Example: 0 tokens and the flag still 0 opens the window;
		// once the flag is 1, a press enters the scene even with 0 tokens.
		if (AtInfinity || (DataController.Instance.CurrentGameState.ActiveInfinityTokens == 0 && PlayerPrefs.GetInt(Constants.USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON, 0) == 0))
		{
			ShowInfinityTokenWindow();
		}
		else
		{
			float levelSelectDelay = NotificationController.Instance.LevelSelected(Constants.INFINITY_LEVEL);
			// The coroutine is started by name so the StopCoroutine("ShowInfinityScene") calls in
			// the return and confirm handlers can stop it.
			StartCoroutine("ShowInfinityScene",levelSelectDelay);
		}
	}
	
	private IEnumerator ShowInfinityScene(float delay)
	{
		GameController.Instance.StopLevelSelectOnDelay();
		GuardianUI.SetActive(false);
		
		// The level is saved and switched, and monsters and passive DPS are paused, before the
		// delay, so nothing plays out on the old level while waiting.
		levelBeforeInfinity = DataController.Instance.CurrentGameState.CurrentLevel;
		DataController.Instance.CurrentGameState.CurrentLevel = Constants.INFINITY_LEVEL;
		
		AtInfinity = true;
		MonsterController.Instance.StopMonsterInteractions = true;
		GameController.Instance.AllowPassiveDPS = false;
		
		yield return new WaitForSeconds(delay);
		MonsterForLevelHolder.SetActive(false);
		
		foreach (CharacterAnimator characterAnimator in FindObjectsOfType(typeof(CharacterAnimator)))
		{
			DestroyImmediate(characterAnimator.gameObject);
		}
		MonsterForLevelHolder.SetActive(true);
		
		foreach (CoinAnimator coinAnimator in FindObjectsOfType(typeof(CoinAnimator)))
		{
			DestroyImmediate(coinAnimator.gameObject);
		}
		
		StartCoroutine(LevelSelectController.Instance.LoadScenery(0.0f));
		HeroController.Instance.RemoveAllSidePanelItems();
			
		// Waits a frame at a time until the scenery reports loaded; only then does scene [0]
		// supply the transform and tween used for turning.
		while (!LevelSelectController.Instance.LevelLoaded)
		{
			yield return null;
		}

		sceneTransform = LevelSelectController.Instance.CurrentlyLoadedScenes[0].transform;
		sceneTweenRotation = LevelSelectController.Instance.CurrentlyLoadedScenes[0].GetComponent<TweenRotation>();
		targetRotation = sceneTransform.localEulerAngles.y;
		
		ToggleInfinityStuff(true);
		NotificationController.Instance.LevelLoaded();
		
		yield return new WaitForSeconds(delay);
		
		// The first visit sets the flag, shows the dialog, then makes four -90° turns 3 s apart, a
		// full circle back to the start, before selection unlocks.
		if(PlayerPrefs.GetInt(Constants.USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON, 0) == 0)
		{
			PlayerPrefs.SetInt(Constants.USER_PREF_EVENT_PRESSED_INFINITY_TOKEN_BUTTON, 1);
			
			NotificationController.Instance.SpawnSyravelDialog(new string[]{"CRIKEY! WE'VE ONLY SOMEHOW TELEPORTED TO " + Constants.PURPLE_TEXT + "THE EDGE OF INFINITY![-]",
				"AND THAT MUST MAKE THESE FUNNY LOOKING FELLOWS THE " + Constants.PURPLE_TEXT + " GUARDIANS OF INFINITY![-]",
				"LEGEND SAYS THAT THE INFINITY TOKENS WERE ONCE A PART OF THE GUARDIANS.",
				"AND THAT BY RETURNING THE TOKENS THE GUARDIANS WOULD GRANT AWESOME POWERS!",
				"THE CHOICE IS YOURS: KEEP THE TOKENS FOR A DPS BOOST ...",
				"OR TRADE TO THE GUARDIANS FOR " + Constants.PURPLE_TEXT + "POWERS OF INFINITY[-].",
				"WANT TO GO INFINITE OR RETURN TO THE GAME? JUST TAP THE INFINITY BUTTON."}, 1, null);
			
			// take them on a tour around the Guardians
			yield return new WaitForSeconds(2f);
		
			RotateScene(-90f);
			yield return new WaitForSeconds(3f);
			RotateScene(-90f);
			yield return new WaitForSeconds(3f);
			RotateScene(-90f);
			yield return new WaitForSeconds(3f);
			RotateScene(-90f);
			
			yield return new WaitForSeconds(1f);
			UnlockGuardianSelectButtons();
		}
		else
		{
			UnlockGuardianSelectButtons();
		}
		
		// This listener is registered after the tour's turns, so each later turn made with the
		// select buttons ends by unlocking selection.
		EventDelegate.Add(sceneTweenRotation.onFinished, UnlockGuardianSelectButtons);
	}
	
	/// <summary>
	/// Passing true enables the camera tagged "Infinity" and the infinity panel, and hides the main
	/// camera, level select, gold label, bottom UI and power pack buttons; false reverses each of
	/// these. Both tagged cameras must exist.
	/// </summary>
	void ToggleInfinityStuff(bool showIfInfinite)
	{
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = !showIfInfinite; 
		GameObject.FindWithTag("Infinity").GetComponent<Camera>().enabled = showIfInfinite; 
		
		LevelSelectController.Instance.LevelSelect.SetActive(!showIfInfinite);
		GoldLabel.gameObject.SetActive(!showIfInfinite);
		
		BottomGameUI.SetActive(!showIfInfinite);
		InfinityPanel.gameObject.SetActive(showIfInfinite);
		
		// Zero amounts only refresh the token display.
		GameController.Instance.UpdateInfinityTokens(0d,0d);
		MenuController.Instance.ShowPowerPackButtons(!showIfInfinite);
	}
	
	public void ShowInfinityTokenWindow()
	{
		InfinityPanel.gameObject.SetActive(true);
		GameController.Instance.menuShowing = true;
		InfinityTokenWindow.gameObject.SetActive(true);
		// 32 is the normal text size; the confirmation step uses 60.
		InfinityWindowText.fontSize = 32;
		
		InfinityWindowText.text = MakeInfinityWindowText();
		
		GoInfiniteButton.gameObject.SetActive(true);
		CancelGoInfiniteButton.gameObject.SetActive(false);
		ConfirmGoInfiniteButton.gameObject.SetActive(false);
		ReturnToGameButton.gameObject.SetActive(true);
	}
	
	public void DismissInfinityTokenWindow()
	{
		InfinityTokenWindow.SetActive(false);
	}
	
	private string MakeInfinityWindowText()
	{
		// "TOKENS" is used for 0 and for more than 1; only exactly 1 reads "TOKEN". Example: 3
		// inactive tokens reads "3 TOKENS (+30% DPS)".
		string activeTokensLabel = DataController.Instance.CurrentGameState.ActiveInfinityTokens > 1 || DataController.Instance.CurrentGameState.ActiveInfinityTokens == 0 ?  "TOKENS" : "TOKEN";
		string inactiveTokensLabel = DataController.Instance.CurrentGameState.InactiveInfinityTokens > 1 || DataController.Instance.CurrentGameState.InactiveInfinityTokens == 0 ?  "TOKENS" : "TOKEN";

		string windowText = "INFINITY TOKENS CAN BE DROPPED THE FIRST TIME YOU BEAT A BOSS.\n\n";
		windowText += "YOU CURRENTLY HAVE " + Extensions.MegaFormat(DataController.Instance.CurrentGameState.ActiveInfinityTokens) + " ACTIVE " + activeTokensLabel + ". EACH TOKEN GIVES +10% DPS AND THEY ARE SAVED THROUGH RESTARTS.\n\n";	
		windowText += "GO INFINITE NOW TO RESTART THE GAME AND ACTIVATE " + Extensions.MegaFormat(DataController.Instance.CurrentGameState.InactiveInfinityTokens) + " " + inactiveTokensLabel + " (+" + DataController.Instance.CurrentGameState.InactiveInfinityTokens * 10 + "% DPS).";
		
		return windowText;
	}
	
	public void ReturnToGameButtonPressed()
	{
		if (AtInfinity)
		{
			// Stops a first-visit tour still in progress before leaving the scene.
			StopCoroutine("ShowInfinityScene");
			StartCoroutine(ReturnToGame());
		}
		else
		{
			DismissInfinityTokenWindow();
		}
	}
	
	/// <summary>
	/// Clears AtInfinity before the blackout wait; after it, the UI is swapped back, the hero panel
	/// rebuilt and scrolled, the saved level reselected, and monsters and passive DPS resumed.
	/// </summary>
	private IEnumerator ReturnToGame()
	{
		AtInfinity = false;
		DismissInfinityTokenWindow();
		
		float uiDisplayTime = NotificationController.Instance.Blackout();
		yield return new WaitForSeconds(uiDisplayTime);
		
		ToggleInfinityStuff(false);
		InfinityTokenWindow.SetActive(false);
		
		// Power items are removed before AddHeroes, which restores the hero row height.
		RemoveAllSidePanelItems();
		HeroController.Instance.AddHeroes();
		
		StartCoroutine(HeroController.Instance.ScrollHeroesToBottom());
		
		GameController.Instance.LevelSelected(levelBeforeInfinity);
		GameController.Instance.UpdateInfinityTokens(0d,0d);
		
		MonsterController.Instance.StopMonsterInteractions = false;
		GameController.Instance.AllowPassiveDPS = true;
	}
	
	/// <summary>
	/// The confirmation step shows only cancel and confirm; CancelGoInfiniteButtonPressed restores
	/// the first state.
	/// </summary>
	public void GoInfiniteButtonPressed()
	{
		InfinityWindowText.fontSize = 60;
		InfinityWindowText.text = "ARE YOU SURE?";
	
		GoInfiniteButton.gameObject.SetActive(false);
		CancelGoInfiniteButton.gameObject.SetActive(true);
		ConfirmGoInfiniteButton.gameObject.SetActive(true);
		ReturnToGameButton.gameObject.SetActive(false);
	}
	
	public void ConfirmGoInfiniteButtonPressed()
	{
		StopCoroutine("ShowInfinityScene");
		StartCoroutine(GoInfinite());
		
		// TimesGoneInfinite is still 0 here on a first reset, because GoInfinite increments it
		// only after its blackout wait.
		if(DataController.Instance.CurrentGameState.TimesGoneInfinite == 0)
		{
			InfinityTokenButton.GetComponent<TweenScale>().enabled = true;
		}
	}
	
	private IEnumerator GoInfinite()
	{
		GameController.Instance.StopLevelSelectOnDelay();
		SoundController.PlayClip(SoundController.Instance.ToInfinityClip);
		
		// Cleared at once, so the return and token buttons stop treating the scene as active while
		// the blackout plays.
		AtInfinity = false;
		MonsterController.Instance.StopMonsterInteractions = true;
		GameController.Instance.AllowPassiveDPS = false;
		
		Flurry.LogEvent (
			"GONE_INFINITE", 
			new Dictionary<string, string> 
			{
			        { "Level Reached", string.Empty + DataController.Instance.CurrentGameState.HighestClearedLevel }
			});
		
		DismissInfinityTokenWindow();
		
		float uiDisplayTime = NotificationController.Instance.Blackout();
		yield return new WaitForSeconds(uiDisplayTime);
		
		foreach (CoinAnimator coinAnimator in FindObjectsOfType(typeof(CoinAnimator)))
		{
			DestroyImmediate(coinAnimator.gameObject);
		}
		
		ToggleInfinityStuff(false);
		InfinityTokenWindow.SetActive(false);
		
		GameState gameState = DataController.Instance.CurrentGameState;
		// Example: 2 active and 3 inactive tokens become 5 active and 0 inactive.
		gameState.ActiveInfinityTokens = gameState.ActiveInfinityTokens + gameState.InactiveInfinityTokens;
		gameState.InactiveInfinityTokens = 0;
		gameState.TimesGoneInfinite++;
		
		gameState.CurrentLevel = 1;
		gameState.HighestClearedLevel = 0;
		gameState.CurrentGold = 0;
		
		// Every hero is locked, unhired and back at level 1, with all skills unbought.
		for(int i = 0; i < gameState.Heroes.Count; i++)
		{	
			HeroDetails hero = gameState.Heroes[i];
			
			hero.Unlocked = false;
			hero.Hired = false;
			hero.CurrentHeroLevel = 1;
			
			for(int j = 0; j < hero.Skills.Count; j++)
			{
				SkillDetails skill = hero.Skills[j];
				skill.Purchased = false;
			}
		}
		
		// This also calls HeroController.InitDamageNumbers, which with no skills bought resets
		// every multiplier to its base.
		HeroController.Instance.RemoveAllSidePanelItems();
		
		// reset SideGrid to heroes cell height
		SideGrid.cellHeight = Constants.SIDE_GRID_HERO_CELL_SIZE;
		
		GameController.Instance.UpdateInfinityTokens(0d,0d);
		GameController.Instance.UpdateGold(0d);
		// Level 1 is selected after gold and tokens are refreshed.
		GameController.Instance.LevelSelected(1);
		
		MonsterController.Instance.StopMonsterInteractions = false;
		GameController.Instance.AllowPassiveDPS = true;
		
		// Checked after TimesGoneInfinite has been incremented.
		AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.GONE_INFINITE);
	}
	
	public void CancelGoInfiniteButtonPressed()
	{
		InfinityWindowText.text = MakeInfinityWindowText();
		
		GoInfiniteButton.gameObject.SetActive(true);
		CancelGoInfiniteButton.gameObject.SetActive(false);
		ConfirmGoInfiniteButton.gameObject.SetActive(false);
		ReturnToGameButton.gameObject.SetActive(true);
		InfinityWindowText.fontSize = 32;
	}
	
	public void SelectLeftGuardian()
	{
		// A left turn is +90°; selection is locked until the tween finishes.
		if(guardianSelectAllowed)
		{
			guardianSelectAllowed = false;
			RotateScene(90f);
		}
	}
	
	public void SelectRightGuardian()
	{
		// A right turn is -90°; selection is locked until the tween finishes.
		if(guardianSelectAllowed)
		{
			guardianSelectAllowed = false;
			RotateScene(-90f);
		}
	}
	
	private void UpdateSpacerSprite()
	{
		// The spacer is a full row high here, while the hero panel uses half a row.
		SideGridSpacerSprite.SetRect(0,0,SideGridSpacerSprite.localSize.x, (int)SideGrid.cellHeight);
	}
	
	/// <summary>
	/// Tweens from the current angle to current plus delta, after removing the power items and
	/// hiding the guardian UI. Example: facing 90° with delta -90 turns to 0°.
	/// </summary>
	private void RotateScene(float delta)
	{
		RemoveAllSidePanelItems();
		GuardianUI.SetActive(false);
		
		sceneTweenRotation.from = sceneTransform.localRotation.eulerAngles;
		targetRotation = sceneTweenRotation.from.y + delta;
		sceneTweenRotation.to = new Vector3(0,targetRotation,0);
		sceneTweenRotation.ResetToBeginning();
		sceneTweenRotation.PlayForward();
	}
	
	private void UnlockGuardianSelectButtons()
	{
		// Shows the guardian UI, rebuilds the power list and labels for the facing guardian, then
		// allows selection again.
		GuardianUI.SetActive(true);
		// Maps the facing angle to a guardian index: 0°→0, 90°→1, 180°→2, 270°→3. The angle is
		// rounded to the nearest multiple of 90, so 269.99° still gives 3 and 359.99° gives 0.
		currentGuardianSelected = Mathf.RoundToInt(sceneTransform.localRotation.eulerAngles.y / 90f) % 4;
		AddGuardianPowers();
		
		GuardianDetails guardian = DataController.Instance.CurrentGameState.Guardians[currentGuardianSelected];
		GuardianNameLabel.text = guardian.GuardianName;
		GuardianTitleLabel.text = guardian.GuardianTitle;
		
		guardianSelectAllowed = true;
	}
	
}
