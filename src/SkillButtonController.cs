/*
 * Shows one hero skill as a button and runs its purchase state machine: locked, available,
 * selected and purchased, plus selected forms of locked and purchased. The state follows two
 * flags: CanAffordSkill, from the current gold, and heroIsHighEnoughLevelToPurchase, from the hero
 * level. InitSkillButton sets both flags, and the gold and hero-level update methods refresh them
 * before UpdateSkillViewState moves the state. A first tap selects the button and writes its
 * details into the hero panel's labels; a second tap on a selected skill marks it purchased and
 * reports it through HeroPanelItemController.SkillPurchased.
 */
using System.Text;
using UnityEngine;

public class SkillButtonController: MonoBehaviour {

    public UILabel SkillCostLabel;
    public UISprite SkillIconSprite;
    public UISprite SkillButtonSprite;
    public SkillDetails SkillDetails;
    public UIButton SkillButton;
    public Color DisabledTintColor;
    public Color DefaultTintColor;

    public bool CanAffordSkill = false;

    /// <summary>
    /// Current state. The Set…State methods are its only writers, and each one does nothing when
    /// the button is already in its state, so tint and scale are applied once per change.
    /// </summary>
    private ButtonState ButtonState;
    private HeroPanelItemController HeroPanelItemController;
    private bool heroIsHighEnoughLevelToPurchase = false;
    /// <summary>
    /// Selected buttons are drawn 10% larger; the unselected states reset the scale to 1.
    /// </summary>
    private Vector3 selectedScale = new Vector3(1.1f, 1.1f, 1.1f);
    private Vector3 unSelectedScale = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Must be called before any other method, since every path reads SkillDetails and
    /// HeroPanelItemController.
    /// </summary>
    public void InitSkillButton(SkillDetails skillDetails, HeroPanelItemController heroPanelItemController) {
        HeroPanelItemController = heroPanelItemController;
        SkillDetails = skillDetails;
        SkillIconSprite.spriteName = SkillDetails.IconSpriteName;
        SkillCostLabel.text = string.Empty + SkillDetails.SkillCost.MegaFormat();
        heroIsHighEnoughLevelToPurchase = HeroPanelItemController.HeroDetails.CurrentHeroLevel >= SkillDetails.LevelUnlocked;
        // Gold equal to SkillCost is enough, as for the other purchases. The same rule is used in
        // the other three places.
        CanAffordSkill = DataController.Instance.CurrentGameState.CurrentGold >= SkillDetails.SkillCost;

        SetStateFromCurrentSkillDetails();
    }

    public void UpdateOnUserGoldChanged() {
        CanAffordSkill = DataController.Instance.CurrentGameState.CurrentGold >= SkillDetails.SkillCost;
        UpdateSkillViewState();
    }

    public void UpdateOnHeroLevelled() {
        CanAffordSkill = DataController.Instance.CurrentGameState.CurrentGold >= SkillDetails.SkillCost;
        heroIsHighEnoughLevelToPurchase = HeroPanelItemController.HeroDetails.CurrentHeroLevel >= SkillDetails.LevelUnlocked;
        UpdateSkillViewState();
    }    

    /// <summary>
    /// Moves between states only where the flags now allow it: locked becomes available,
    /// locked-selected becomes selected, and selected falls back to locked-selected once gold is
    /// short. The default branch covers AVAILABLE_FOR_PURCHASE and any state not listed.
    /// </summary>
    private void UpdateSkillViewState() {
        switch (ButtonState) {
            case ButtonState.LOCKED:
                if (CanAffordSkill && heroIsHighEnoughLevelToPurchase) {
                    SetAvailableForPurchaseState();
                }
                break;
            case ButtonState.LOCKED_SELECTED:
                if (CanAffordSkill && heroIsHighEnoughLevelToPurchase) {
                    SetSelectedState();
                }
                break;
            case ButtonState.SELECTED_FOR_PURCHASE:
                if (!CanAffordSkill) {
                    SetLockedSelectedState();
                }
                break;
            case ButtonState.PURCHASED:
                break;
            case ButtonState.PURCHASED_AND_SELECTED:
                break;
            default:
                if (!CanAffordSkill) {
                    SetLockedState();
                }
                break;
        }

        //Update the text on the screen if the button is the selected state
        if (ButtonState == ButtonState.LOCKED_SELECTED || ButtonState == ButtonState.SELECTED_FOR_PURCHASE) {
            SetContextInfo();
        }
        // A purchased skill always ends in one of the two purchased states, and keeps its
        // selection if it had one.
        if (SkillDetails.Purchased) {
            if (ButtonState == ButtonState.PURCHASED_AND_SELECTED || ButtonState == ButtonState.PURCHASED) {
            } else if (ButtonState == ButtonState.SELECTED_FOR_PURCHASE) {
                SetPurchasedSelectedState();
            } else {
                SetPurchasedState();
            }
        }
    }

    public void SkillButtonSelected() {
        CanAffordSkill = DataController.Instance.CurrentGameState.CurrentGold >= SkillDetails.SkillCost;
        //This check makes sure that it doesn't toggle between selected and unselected when the same button is selected twice
        if (ButtonState != ButtonState.SELECTED_FOR_PURCHASE) {
            HeroPanelItemController.ResetSkillButtons();
        }

        SkillButtonSprite.transform.localScale = selectedScale;

        // Tap outcome by state: a locked skill is selected to show its lock reason, an available
        // skill becomes selected, a second tap on a selected skill buys it, and a purchased skill
        // is only selected again.
        if (ButtonState == ButtonState.LOCKED) {
            SetLockedSelectedState();
        } else if (ButtonState == ButtonState.AVAILABLE_FOR_PURCHASE) {
            SetSelectedState();
        } else if (ButtonState == ButtonState.SELECTED_FOR_PURCHASE) {
            // Purchase happens only from SELECTED_FOR_PURCHASE, which UpdateSkillViewState leaves
            // as soon as gold falls short.
            SkillDetails.Purchased = true;
            SetPurchasedSelectedState();
            HeroPanelItemController.SkillPurchased(SkillDetails);
        } else if (ButtonState == ButtonState.PURCHASED) {
            SetPurchasedSelectedState();
        }
        SetContextInfo();
    }

    /// <summary>
    /// Picks a starting state from the flags, with no selection: purchased wins over available, and
    /// anything else is locked.
    /// </summary>
    public void SetStateFromCurrentSkillDetails() {
        if (SkillDetails.Purchased) {
            SetPurchasedState();
        } else if (heroIsHighEnoughLevelToPurchase && CanAffordSkill) {
            SetAvailableForPurchaseState();
        } else {
            SetLockedState();
        }
    }

    private void SetLockedState() {
        if (ButtonState != ButtonState.LOCKED) {
            ButtonState = ButtonState.LOCKED;
            SkillIconSprite.color = DisabledTintColor;
            SkillButtonSprite.transform.localScale = unSelectedScale;
        }
    }

    private void SetLockedSelectedState() {
        if (ButtonState != ButtonState.LOCKED_SELECTED) {
            ButtonState = ButtonState.LOCKED_SELECTED;
            SkillIconSprite.color = DisabledTintColor;
        }
    }

    private void SetAvailableForPurchaseState() {
        if (ButtonState != ButtonState.AVAILABLE_FOR_PURCHASE) {
            ButtonState = ButtonState.AVAILABLE_FOR_PURCHASE;
            SkillIconSprite.color = DefaultTintColor;
            SkillButtonSprite.transform.localScale = unSelectedScale;
        }
    }

    private void SetSelectedState() {
        if (ButtonState != ButtonState.SELECTED_FOR_PURCHASE) {
            ButtonState = ButtonState.SELECTED_FOR_PURCHASE;
            SkillIconSprite.color = DefaultTintColor;
        }
    }

    private void SetPurchasedState() {
        if (ButtonState != ButtonState.PURCHASED) {
            ButtonState = ButtonState.PURCHASED;
            // Purchased skills hide their cost label.
            SkillCostLabel.gameObject.SetActive(false);
            SkillButtonSprite.transform.localScale = unSelectedScale;
            SkillIconSprite.color = DefaultTintColor;
        }
    }

    private void SetPurchasedSelectedState() {
        if (ButtonState != ButtonState.PURCHASED_AND_SELECTED) {
            ButtonState = ButtonState.PURCHASED_AND_SELECTED;
            SkillCostLabel.gameObject.SetActive(false);
            SkillIconSprite.color = DefaultTintColor;
        }
    }

    /// <summary>
    /// Writes the skill's description and a lock, price or purchased line into the hero panel's
    /// context label, then refreshes the hero details label there.
    /// </summary>
    private void SetContextInfo() {
        StringBuilder valueSuffix = new StringBuilder();
        // Percentage values are stored as fractions, so a value of 0.5 is shown as 50%.
        valueSuffix.Append(SkillValueIsPercentage() ? SkillDetails.SkillEffectValue * 100f: SkillDetails.SkillEffectValue);
        valueSuffix.Append(SkillValueIsPercentage() ? "%[-]": "[-]");
        StringBuilder returnString = new StringBuilder();
        returnString.Append(Constants.GREEN_TEXT);
        returnString.Append(SkillDetails.SkillName);
        returnString.Append("[-] INCREASES ");
        returnString.Append(Constants.GREEN_TEXT);
        returnString.Append(NameForSkillType());
        returnString.Append("[-] BY ");
        returnString.Append(Constants.GREEN_TEXT);
        returnString.Append(valueSuffix);
        returnString.Append("[-]");
        // The level lock is reported ahead of the price, so a skill below its unlock level shows
        // only the level, whatever the gold.
        if (!heroIsHighEnoughLevelToPurchase) {
            returnString.Append("\n");
            returnString.Append(Constants.RED_TEXT);
            returnString.Append("UNLOCKED AT HERO LVL ");
            returnString.Append(SkillDetails.LevelUnlocked);
            returnString.Append("[-]");
        } else if (!SkillDetails.Purchased) {
            if (CanAffordSkill) {
                returnString.Append("\nTAP SKILL TO BUY FOR ");
                returnString.Append(Constants.GOLD_TEXT);
                returnString.Append(SkillDetails.SkillCost.MegaFormat());
                returnString.Append(" G[-]");
            } else {
                returnString.Append("\n");
                returnString.Append(Constants.RED_TEXT);
                returnString.Append("SKILL COSTS ");
                returnString.Append(Constants.GOLD_TEXT);
                returnString.Append(SkillDetails.SkillCost.MegaFormat());
                returnString.Append(" G[-]");
            }    
        } else {
            // Purchased skills get a blank line where the price would be.
            returnString.Append("\n");
        }
        

        HeroPanelItemController.PanelContextLabel.text = returnString.ToString();
        HeroPanelItemController.HeroDetailsLabel.text = HeroPanelItemController.HeroDetailsString();
    }

    private string NameForSkillType() {
        switch (SkillDetails.SkillType) {
            case SkillType.INCREASE_ALL_HERO_PERCENT_DPS:
                return "ALL HERO DPS";
            case SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT:
                return "BASE TAP DAMAGE";
            case SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS:
                return "TAP DAMAGE BY % OF DPS";
            case SkillType.INCREASE_CRITICAL_TAP_CHANCE:
                return "CRITICAL TAP CHANCE";
            case SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER:
                return "CRITICAL TAP DAMAGE MULTIPLER";
            case SkillType.INCREASE_HERO_PERCENT_DPS:
                return HeroPanelItemController.HeroDetails.HeroName + "'S DAMAGE";
            case SkillType.INCREASE_PERCENT_GOLD_DROPPED:
                return "GOLD DROPPED";
        }
        // Unmapped types fall through to a visible placeholder.
        return "NOT MAPPED!";
    }

    /// <summary>
    /// Every type listed here shows its value times 100 with a percent sign; other types, such as
    /// the critical tap damage multiplier, show the raw value.
    /// </summary>
    private bool SkillValueIsPercentage() {
        if (SkillDetails.SkillType == SkillType.INCREASE_ALL_HERO_PERCENT_DPS ||
            SkillDetails.SkillType == SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT ||
            SkillDetails.SkillType == SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS ||
            SkillDetails.SkillType == SkillType.INCREASE_HERO_PERCENT_DPS ||
            SkillDetails.SkillType == SkillType.INCREASE_PERCENT_GOLD_DROPPED ||
            SkillDetails.SkillType == SkillType.INCREASE_CRITICAL_TAP_CHANCE) {
            return true;
        }
        return false;
    }

}
