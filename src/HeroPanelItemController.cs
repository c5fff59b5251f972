/*
 * Shows one hero's row with its name, icon, level and DPS text, a hire or level-up button whose
 * label turns red when the player's gold falls short, and one skill button per skill. A poll every
 * half second compares hero level, the chosen levels-to-buy amount, gems and gold with cached
 * copies, and refreshes the skill buttons and the row only when one of them changed.
 * UpdateHeroViewState stores the level count, cost and projected DPS from
 * Util.NumberOfLevelsToBuy. ActionButtonEventTriggered spends that stored cost without recomputing
 * it, so a refresh must come before each purchase. Holding the button repeats purchases at a
 * rising rate in Update, and a short press buys once on release.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class HeroPanelItemController : MonoBehaviour {

	public UILabel HeroNameLabel;
	public UIButton ActionButton;
	public UILabel ActionButtonLabel;
	public UILabel PanelContextLabel;
	public UILabel HeroDetailsLabel;
	public UILabel HeroLevelLabel;
	public UISprite HeroSprite;
	public UIGrid SkillsGrid;
	public GameObject SkillButtonPrefab;

	public UIPanel InfoPanel;
	public HeroDetails HeroDetails;

	public UISprite HeroButtonBackgroundSprite;
	public UISprite ActionButtonBackgroundSprite;

	public TweenPosition HeroSpriteTweenPosition;
	public TweenRotation HeroSpriteTweenRotation;

	public UISprite InfinityGemsSprite;
	public UILabel InfinityGemsLabel;


	private StringBuilder builder = new StringBuilder();
	/// <summary>
	/// Start sets this to true; it gates the gem widgets and the details text in every refresh.
	/// </summary>
	private bool showingExpandedHeroInfo;
	private Time updateTime;


	/// <summary>
	/// Filled by InitWithHeroDetails and walked on each poll, purchase and sprite-speed check.
	/// </summary>
	public List<SkillButtonController> SkillButtonControllers;

	private bool actionButtonPressed;
	/// <summary>
	/// Purchases built up while the button is held; Update fires the whole part and then resets it
	/// to zero.
	/// </summary>
	private float actionButtonTriggerAmount;
	private DateTime actionButtonPressedStartTime;

	/// <summary>
	/// The hold rate starts at one purchase per second, grows by 75% per second compounded each
	/// frame, and stops at 200 per second.
	/// </summary>
	private float actionButtonPerSecondSpeed = 1.0f;
	private float actionButtonPerSecondMax = 200f;
	private float actionButtonEventAcceleration = 0.75f;
	/// <summary>
	/// Set once a held press has fired a purchase in Update; after that, a release only adds a
	/// purchase if it comes within half a second of the press.
	/// </summary>
	private bool powerLevelling;

	/// <summary>
	/// The count, cost and DPS from the last UpdateHeroViewState; purchases spend these values as
	/// they stand.
	/// </summary>
	private double levelCost;
	private int numberOfLevelsToBuy = 1;
	private double theoreticalNextLevelDPS;
	
	/// <summary>
	/// The inputs seen at the last poll refresh; -1 marks that nothing has been seen yet.
	/// </summary>
	private int lastSeenHeroLevel = -1;
	private int lastSeenDesiredNumberOfLevelsToBuy = -1;
	private int lastSeenGems = -1;
	private double lastSeenUserGold = -1;

	private void Start()
	{
		showingExpandedHeroInfo = true;
		// Runs one refresh at once; the repeating poll below then takes over every 0.5 s, starting
		// at time 0.
		UpdateHeroViewState();

		
		SetHeroDescriptionOnPanel();
		// Hides the gem widgets, which the refresh above may have just shown; a later refresh
		// shows them again when the hero has gems.
		InfinityGemsLabel.gameObject.SetActive(false);
		InfinityGemsSprite.gameObject.SetActive(false);

		InvokeRepeating("UpdateHeroViewStateIfNeeded", 0f,0.5f);
	}
	
	private void Update()
	{
		if (actionButtonPressed)
		{
			// At 60 fps the factor per frame is about 1.0125. Held from speed 1, the total first
			// passes 1 after about 0.75 s, and the 200-per-second cap is reached after about 7 s.
			actionButtonPerSecondSpeed *= (1 + Time.deltaTime * actionButtonEventAcceleration);
			actionButtonPerSecondSpeed = Mathf.Min(actionButtonPerSecondMax, actionButtonPerSecondSpeed);
			
			actionButtonTriggerAmount += Time.deltaTime * actionButtonPerSecondSpeed;

			if (actionButtonTriggerAmount > 1)
			{
				powerLevelling = true;
				int purchaseCount = (int)actionButtonTriggerAmount;
				for(int i=0;i<purchaseCount;i++)
				{
					// Each purchase that levels the hero ends in UpdateHeroViewState, so the next
					// iteration spends a freshly computed cost.
					ActionButtonEventTriggered();
				}
				actionButtonTriggerAmount = 0;
			}
		}
	}

	public void InitWithHeroDetails(HeroDetails heroDetails, HeroController heroController)
	{
		SkillButtonControllers = new List<SkillButtonController>();

		HeroDetails = heroDetails;

		HeroSprite.spriteName = heroDetails.HeroIconSpriteName;
		HeroNameLabel.text = HeroDetails.HeroName;

		foreach (SkillDetails skillDetails in heroDetails.Skills)
		{
			SkillButtonController button = NGUITools.AddChild(SkillsGrid.gameObject, SkillButtonPrefab).GetComponent<SkillButtonController>();
			button.InitSkillButton(skillDetails, this);
			
			// The zero-padded unlock level, for example 25 giving "000025", makes alphabetical
			// order of the names follow unlock order.
			button.gameObject.name = skillDetails.LevelUnlocked.ToString("d6") + skillDetails.SkillName;
			
			SkillButtonControllers.Add(button);
		}
		
		SkillsGrid.Reposition();
	}

	public void UpdateOnUserGoldChanged()
	{
		UpdateHeroViewState();
	}

	public void UpdateHeroViewStateIfNeeded()
	{
		// Inactive rows skip the check and keep their old cache, so they refresh on the first poll
		// after they come back if anything changed meanwhile.
		if(!this.gameObject.activeInHierarchy)
			return;

		int heroLevel = this.HeroDetails.CurrentHeroLevel;
		int levelsToBuyAmount = MenuController.Instance.NumberOfLevelsToBuy;
		int gems = this.HeroDetails.InfinityGems;
		// Gold is compared exactly, so any change in gold at all brings a refresh.
		double userGold = DataController.Instance.CurrentGameState.CurrentGold;

		if( heroLevel == lastSeenHeroLevel		  &&
			levelsToBuyAmount == lastSeenDesiredNumberOfLevelsToBuy &&
			gems == lastSeenGems 			  &&
			userGold == lastSeenUserGold)
			return;

		lastSeenGems = gems;
		lastSeenUserGold = userGold;
		lastSeenHeroLevel = heroLevel;
		lastSeenDesiredNumberOfLevelsToBuy = levelsToBuyAmount;

		foreach(SkillButtonController skillButtonController in SkillButtonControllers)
		{
			skillButtonController.UpdateOnUserGoldChanged();
		}

		UpdateHeroViewState();
	}

	public void UpdateHeroViewState()
	{
		// The result is read by position: [0] the level count, [1] the total cost and [2] the
		// projected DPS.
		double[] levelsCostDPS = Util.NumberOfLevelsToBuy(HeroDetails, MenuController.Instance.NumberOfLevelsToBuy);
		
		numberOfLevelsToBuy = (int)levelsCostDPS[0];
		levelCost = levelsCostDPS[1];
		theoreticalNextLevelDPS = levelsCostDPS[2];

		// The gem widgets are turned on here when gems are nonzero; this method never turns them
		// off.
		if(HeroDetails.InfinityGems != 0 && showingExpandedHeroInfo)
		{
			InfinityGemsLabel.text = this.HeroDetails.InfinityGems.MegaFormat();
			InfinityGemsLabel.gameObject.SetActive(true);
			InfinityGemsSprite.gameObject.SetActive(true);
		}

		if (!HeroDetails.Hired)
		{
			if (numberOfLevelsToBuy > 1)
			{
				// For example, with ten levels chosen the label is "X10" over the formatted total
				// cost.
				ActionButtonLabel.text = "X" + numberOfLevelsToBuy.MegaFormat() + "\n" + levelCost.MegaFormat();
			}
			else
			{
				ActionButtonLabel.text = "HIRE\n" + levelCost.MegaFormat();
			}
			
			if(levelCost > DataController.Instance.CurrentGameState.CurrentGold)
			{
				// An unaffordable unhired hero shows no level text, and a red cost on the button.
				HeroLevelLabel.text = string.Empty;
				ActionButtonLabel.color = Color.red;
			}
			else
			{
				HeroLevelLabel.text = "HIRE ME!"; 
				ActionButtonLabel.color = Color.white;
			}

			if (HeroDetails.InfinityGems > 0 && showingExpandedHeroInfo)
			{
				// Gems show at half transparency until the hero is hired, and at full opacity
				// afterwards.
				InfinityGemsLabel.alpha = 0.5f;
				InfinityGemsSprite.alpha = 0.5f;
			}
		}
		else
		{	
			HeroLevelLabel.text = "LVL " + HeroDetails.CurrentHeroLevel.MegaFormat();

			// Costs of 999 or less get a " G" suffix; larger costs show MegaFormat's text alone.
			string levelCostString = levelCost > 999 ? levelCost.MegaFormat(): levelCost.MegaFormat() + " G";
			if (numberOfLevelsToBuy == 1)
			{
				ActionButtonLabel.text = "LVL UP\n" + levelCostString;
			}
			else
			{
				ActionButtonLabel.text = "X" + numberOfLevelsToBuy.MegaFormat() + "\n" + levelCostString;
			}
			
			if(levelCost > DataController.Instance.CurrentGameState.CurrentGold)
			{
				ActionButtonLabel.color = Color.red;
			}
			else
			{
				ActionButtonLabel.color = Color.white;
			}

			if (HeroDetails.InfinityGems > 0 && showingExpandedHeroInfo)
			{
				InfinityGemsLabel.alpha = 1;
				InfinityGemsSprite.alpha = 1;
			}
		}

		// Besides setting the tween speed, this also refreshes the skill buttons whenever the hero
		// isn't an affordable hire.
		SetHeroSpriteAnimationSpeed();

		if (showingExpandedHeroInfo)
		{
			HeroDetailsLabel.text = HeroDetailsString();
		}
	}
	
	public void HeroActionButtonPressed()
	{
		actionButtonPressed = true;
		actionButtonPressedStartTime = DateTime.Now;
		// Each press starts again at the base rate with nothing built up.
		actionButtonPerSecondSpeed = 1.0f;
		actionButtonTriggerAmount = 0;
	}
	
	public void HeroActionButtonReleased()
	{
		if (actionButtonPressed)
		{
			actionButtonPressed = false;

			// A release within half a second, or before a held purchase has fired, counts as a
			// single tap; longer holds have already bought through Update.
			if ((DateTime.Now - actionButtonPressedStartTime).TotalSeconds < 0.5 || !powerLevelling)
			{
				ActionButtonEventTriggered();
			}
		}
		// Cleared on every release, including one that follows a drag that already cancelled the
		// press.
		powerLevelling = false;
	}

	public void HeroActionButtonDragged()
	{
		// A drag before any held purchase cancels the press, so the release buys nothing; once
		// power levelling has started, a drag doesn't stop it.
		if(!powerLevelling)
			actionButtonPressed = false;
	}
	
	private void ActionButtonEventTriggered()
	{
		// Affordability is judged against the stored levelCost from the last refresh, not against
		// a newly computed one.
		double currentGold = DataController.Instance.CurrentGameState.CurrentGold;

		if (!HeroDetails.Hired)
		{
			if (levelCost <= currentGold)
			{
				HireHero();

				if (numberOfLevelsToBuy > 1)
				{
					// HireHero has already charged HeroCost, so it is taken out of the stored
					// total first. For example, a total of 1000 with a HeroCost of 100 charges 100
					// for the hire and then 900 in HeroLevelUp, which takes the level from 0 to
					// numberOfLevelsToBuy.
					levelCost -= HeroDetails.HeroCost;
					HeroDetails.CurrentHeroLevel = 0;
					HeroLevelUp();
				}
				else
				{
					// A single hire changes no level, so only the display is refreshed.
					UpdateHeroViewState();
				}

				SoundController.PlayClip(SoundController.Instance.LevelUpClip);
			}
		}
		else
		{
			if (levelCost <= currentGold)
			{
				HeroLevelUp();
				SoundController.PlayClip(SoundController.Instance.LevelUpClip);
			}
		}
	}

	private void SetHeroSpriteAnimationSpeed()
	{
		// The sprite wobbles fast (0.2 s) if the hero is an affordable hire, or if any skill is
		// affordable, unlocked by the current level and not yet bought; otherwise it wobbles
		// slowly (0.6 s).
		bool canAffordAction = false;
		if (!HeroDetails.Hired && DataController.Instance.CurrentGameState.CurrentGold >= HeroDetails.HeroCost)
		{
			canAffordAction = true;
		}
		else
		{
			foreach (SkillButtonController button in SkillButtonControllers)
			{
				button.UpdateOnHeroLevelled();
				
				if (button.SkillDetails.SkillCost <= DataController.Instance.CurrentGameState.CurrentGold && HeroDetails.CurrentHeroLevel >= button.SkillDetails.LevelUnlocked && button.SkillDetails.Purchased == false)
				{
					canAffordAction = true;
				}
			}
		}
		
		if (canAffordAction)
		{
			HeroSpriteTweenPosition.duration = 0.2f;
			HeroSpriteTweenRotation.duration = 0.2f;
		}
		else
		{
			HeroSpriteTweenPosition.duration = 0.6f;
			HeroSpriteTweenRotation.duration = 0.6f;
		}
	}

	private void HeroLevelUp()
	{
		// The order matters here: the level goes up and HeroController is told, then the stored
		// cost is charged, and the final refresh computes the cost for the next press.
		HeroDetails.CurrentHeroLevel += numberOfLevelsToBuy;
		HeroController.Instance.HeroLevelledUp(HeroDetails, numberOfLevelsToBuy);
		GameController.Instance.UpdateGold(-levelCost);

		foreach (SkillButtonController button in SkillButtonControllers)
		{
			button.UpdateOnHeroLevelled();
		}

		SetHeroSpriteAnimationSpeed();

		UpdateHeroViewState();
	}

	private void HireHero()
	{
		HeroDetails.Hired = true;
		// Charges only HeroCost; any extra levels are paid for separately by the caller.
		GameController.Instance.UpdateGold(-HeroDetails.HeroCost);
		SetHeroSpriteAnimationSpeed();

		HeroController.Instance.HeroHired(HeroDetails);
	}

	public void ToggleSkillsPanel()
	{
	}

	private void SetHeroDescriptionOnPanel()
	{
		PanelContextLabel.text = HeroDetails.HeroDescription;
		HeroDetailsLabel.text = HeroDetailsString();
	}
	
	public string HeroDetailsString()
	{
		// Reuses the single builder; setting Length to 0 empties it before each call.
		builder.Length = 0;

		if (HeroDetails.Hired)
		{
			if (HeroDetails.DPS > 0)
			{
				if (numberOfLevelsToBuy == 1)
				{
					builder.Append("DPS: ");

					// "[-]" ends the colour that the Constants colour tag began, in NGUI label
					// markup.
					builder.Append(Constants.GREEN_TEXT);
					builder.Append(HeroDetails.DPS.MegaFormat());
					builder.Append("[-] NEXT LVL: ");
					builder.Append(Constants.GREEN_TEXT);

					builder.Append(theoreticalNextLevelDPS.MegaFormat());

					// The multiplier is shown only when the next level is at or past the start
					// level and is a multiple of HERO_LEVELS_PER_DPS_MULTIPLIER. For example, a
					// DPS of 100 and a next-level DPS of 400 append " (X4)".
					if(HeroDetails.CurrentHeroLevel + 1 >= Constants.DPS_MULTIPLIER_STARTS_AT_LEVEL && (HeroDetails.CurrentHeroLevel+1)%Constants.HERO_LEVELS_PER_DPS_MULTIPLIER == 0)
					{
						builder.Append(" (X");
						builder.Append(Math.Floor (theoreticalNextLevelDPS / HeroDetails.DPS));
						builder.Append(")");
					}
				}
				else
				{
					builder.Append("DPS: ");
					builder.Append(Constants.GREEN_TEXT);

					builder.Append(HeroDetails.DPS.MegaFormat());

					builder.Append("[-] +");
					builder.Append(numberOfLevelsToBuy.MegaFormat());
					builder.Append(" LEVELS: ");

					builder.Append(Constants.GREEN_TEXT);

					builder.Append(theoreticalNextLevelDPS.MegaFormat());
				}
			}
			else
			{	
				HeroDetails.CurrentHeroLevel++;
				double tapDamage = HeroController.Instance.CalcTapDamage();

				builder.Append("NEXT LEVEL: ");
				builder.Append(Constants.GREEN_TEXT);
				builder.Append(tapDamage.MegaFormat());
				builder.Append("[-] TAP DAMAGE");
				
				HeroDetails.CurrentHeroLevel--;
			}
		}
		else
		{
			// The colour follows whether gold covers levelCost, which may be a multi-level total,
			// while the text shows HeroCost alone.
			if (DataController.Instance.CurrentGameState.CurrentGold >= levelCost)
			{
				builder.Append("HIRE: ");
				builder.Append(Constants.GOLD_TEXT);
				builder.Append(HeroDetails.HeroCost.MegaFormat());
			}
			else
			{
				builder.Append(Constants.RED_TEXT);
				builder.Append("HIRE: ");
				builder.Append(Constants.GOLD_TEXT);
				builder.Append(HeroDetails.HeroCost.MegaFormat());
			}

			builder.Append("[-]");

			builder.Append(Constants.GREEN_TEXT);
			builder.Append(" (+");
			builder.Append(theoreticalNextLevelDPS.MegaFormat());
			builder.Append(" DPS");

			if (numberOfLevelsToBuy > 1 && !HeroDetails.Hired)
			{
				builder.Append(" @");
				// For a multi-level hire this adds the count, for example " @10", after the DPS
				// gain.
				builder.Append(numberOfLevelsToBuy);
			}

			builder.Append(")");
		}

		return builder.ToString();
	}

	public void SkillPurchased(SkillDetails skillDetails)
	{
		// Passes the purchase to HeroController first, so the refresh afterwards sees its effect.
		HeroController.Instance.SkillPurchased(skillDetails, HeroDetails);
		UpdateHeroViewState();
	}
	
	public void ResetSkillButtons()
	{
		foreach (SkillButtonController button in SkillButtonControllers)
		{
			// Each button resets its own look from its SkillDetails.
			button.SetStateFromCurrentSkillDetails();
		}
	}
}
