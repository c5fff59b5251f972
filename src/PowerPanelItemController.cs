/*
 * Drives one power row in a token shop. It shows the power's name, icon, level, cost and benefit
 * text, and spends tokens to raise the power's level. A press starts a hold, which Update turns
 * into repeated purchases at a rising rate; a release or a drag ends the hold. Each purchase goes
 * through ActionButtonEventTriggered, which checks tokens and the level cap before PowerLevelUp
 * spends and levels. Every change ends in UpdatePowerViewState, which rebuilds the labels and
 * button tint from PowerDetails and the current token count, so PowerDetails must be set before
 * Start runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerPanelItemController: MonoBehaviour {

    public UILabel PowerNameLabel;
    public UIButton ActionButton;
    public UILabel ActionButtonLabel;
    public UILabel PanelContextLabel;
    public UILabel PowerLevelLabel;
    public UISprite PowerSprite;
    public GameObject PowerInfo;
    public UIButton InfoPanelButton;

    public PowerDetails PowerDetails;

    private Color InfoPanelDefaultColor;
    private bool actionButtonPressed = false;
    /// <summary>
    /// Fraction of a purchase built up during a hold; Update buys once per whole unit and then
    /// resets it to zero.
    /// </summary>
    private float actionButtonTriggerAmount = 0f;
    /// <summary>
    /// Purchases per second while holding; reset to 1 on each press and grown by Update up to
    /// actionButtonPerSecondMax.
    /// </summary>
    private float actionButtonPerSecondSpeed = 1f;
    private float actionButtonPerSecondMax = 200f;
    /// <summary>
    /// Growth rate of the hold speed: each frame multiplies the speed by 1 + deltaTime × 0.75,
    /// which is about e^0.75 ≈ 2.1 times per second held.
    /// </summary>
    private float actionButtonEventAcceleration = .75f;
    private DateTime actionButtonPressedStartTime;
    /// <summary>
    /// Set once Update has made a purchase during the current hold, so the release does not buy one
    /// more.
    /// </summary>
    private bool powerLevelling = false;

    void Start() {
        UpdatePowerViewState();
    }

    void Update() {
        if (actionButtonPressed) {
            // Compound growth from a speed of 1: the accumulator, roughly (e^(0.75t) − 1) / 0.75,
            // first passes 1 after about 0.75 s, and the speed reaches the cap of 200 after about
            // ln(200) / 0.75 ≈ 7 s.
            actionButtonPerSecondSpeed *= (1 + Time.deltaTime * actionButtonEventAcceleration);
            actionButtonPerSecondSpeed = Mathf.Min(actionButtonPerSecondMax, actionButtonPerSecondSpeed);
            actionButtonTriggerAmount += Time.deltaTime*actionButtonPerSecondSpeed;
            // At the cap and 60 frames per second, one frame adds about 200 × 0.0167 ≈ 3.3, so
            // three purchases run and the 0.3 left over is dropped by the reset rather than
            // carried forward.
            if (actionButtonTriggerAmount > 1f) {
                powerLevelling = true;
                var totalUpgrades = (int)actionButtonTriggerAmount;
                for (int i=0; i<totalUpgrades; i++) {
                    // Each call rechecks tokens and the cap, so calls beyond what the player can
                    // afford only refresh the view.
                    ActionButtonEventTriggered();
                }
                actionButtonTriggerAmount = 0f;
            }
        }
    }

    /// <summary>
    /// Entry point for a row created at runtime: sets the data first, then the icon and name, which
    /// the refresh never touches.
    /// </summary>
    public void InitWithPowerDetails(PowerDetails powerDetails) {
        PowerDetails = powerDetails;
        PowerSprite.spriteName = powerDetails.IconSpriteName;
        PowerNameLabel.text = PowerDetails.PowerName;
        UpdatePowerViewState();
    }

    /// <summary>
    /// Called from outside when the token balance changes, so the price tint and text follow the
    /// balance.
    /// </summary>
    public void UpdateOnUserTokensChanged() {
        UpdatePowerViewState();
    }

    /// <summary>
    /// Three label layouts: at MaxLevel only the level shows, with MAX LEVEL on the button; above
    /// zero, the level and the level-up price show; at zero, no level shows and the button offers a
    /// buy price, where a cost of 1 reads TOKEN and a cost of 3 reads TOKENS.
    /// </summary>
    private void UpdatePowerViewState() {
        int powerCost = PowerDetails.PowerCost;
        if (PowerDetails.PowerLevel == PowerDetails.MaxLevel) {
            PowerLevelLabel.text = "LVL " + PowerDetails.PowerLevel;
            ActionButtonLabel.text = "MAX\nLEVEL";
        } else if (PowerDetails.PowerLevel > 0) {
            ActionButtonLabel.text = "LVL UP\n" + powerCost;
            PowerLevelLabel.text = "LVL " + PowerDetails.PowerLevel;
        } else {
            PowerLevelLabel.text = string.Empty;
            ActionButtonLabel.text = "BUY FOR\n" + powerCost + (powerCost > 1 ?" TOKENS" : " TOKEN");
        }

        // All four button colours, including hover and pressed, turn red when the power is
        // unaffordable or maxed, so the tint does not change as the player touches it.
        if (powerCost > DataController.Instance.CurrentGameState.ActiveInfinityTokens || PowerDetails.PowerLevel == PowerDetails.MaxLevel) {
            ActionButton.defaultColor = ActionButton.hover = ActionButton.disabledColor = ActionButton.pressed =  Color.red;
        } else {
            ActionButton.defaultColor = ActionButton.hover = ActionButton.disabledColor = ActionButton.pressed =  Color.white;
        }

        // PowerDetailsString is rebuilt on every refresh, so its benefit figures follow the
        // current level.
        PanelContextLabel.text = PowerDetails.PowerDescription + "\n\n" + PowerDetailsString();
    }

    public void PowerActionButtonPressed() {
        // Start of a hold: clears the accumulator, speed and powerLevelling, so each press starts
        // from the same slow rate.
        actionButtonPressed = true;
        actionButtonPressedStartTime = DateTime.Now;
        powerLevelling = false;
        actionButtonPerSecondSpeed = 1f;
        actionButtonTriggerAmount = 0f;
    }

    public void PowerActionButtonReleased() {
        if (actionButtonPressed) {
            actionButtonPressed = false;
            // A quick tap buys once, on release. At the starting speed the accumulator stays well
            // below 1 for the first half second, so Update does not also count the tap. A longer
            // hold buys through Update, or once here if it ends before Update has bought.
            if ((DateTime.Now-actionButtonPressedStartTime).TotalSeconds < .5f || !powerLevelling)
                ActionButtonEventTriggered();
        }
    }

    public void PowerActionButtonDragged() {
        // Ends a hold without a purchase: the later release sees actionButtonPressed as false and
        // skips its buy.
        actionButtonPressed = false;
    }

    /// <summary>
    /// Single purchase step shared by taps and holds; the view is refreshed whether or not the
    /// purchase went ahead.
    /// </summary>
    private void ActionButtonEventTriggered() {
        //Check for qualificaitons for the upgrade
        double infinityTokens = DataController.Instance.CurrentGameState.ActiveInfinityTokens;
        // Both conditions are checked on every call, so a hold stops buying once tokens run out or
        // MaxLevel is reached.
        if (infinityTokens >= PowerDetails.PowerCost && PowerDetails.PowerLevel < PowerDetails.MaxLevel) {
            SoundController.PlayClip(SoundController.Instance.LevelUpClip);
            PowerLevelUp();

            // Logged after PowerLevelUp, so the Level parameter carries the new level.
            Dictionary<string, string> flurryParams = new Dictionary<string, string> {
                { "Power", string.Empty + PowerDetails.PowerName },
                { "Level", string.Empty + PowerDetails.PowerLevel }
            };
            Flurry.LogEvent("GUARDIAN_POWER_LEVEL_UP", flurryParams);
            // Damage is recalculated after each level, so power effects on damage apply at once.
            HeroController.Instance.ReCalcDamage();
        }
        UpdatePowerViewState();
    }

    /// <summary>
    /// Spends PowerCost tokens and raises the level by one; callers must check tokens and the cap
    /// first.
    /// </summary>
    private void PowerLevelUp() {
        GameController.Instance.UpdateInfinityTokens(-PowerDetails.PowerCost, 0);
        PowerDetails.PowerLevel++;
        UpdatePowerViewState();
        // Only on the first purchase of an idle power: if more than TIME_BEFORE_IDLE has passed
        // since TimeIdleBroken, idle mode starts right away.
        if (PowerDetails.PowerLevel == 1) {
            if (PowerDetails.PowerType == PowerType.IDLE_DPS ||
                PowerDetails.PowerType == PowerType.IDLE_GOLD) {
                if ((DateTime.Now-GameController.Instance.TimeIdleBroken).TotalSeconds> Constants.TIME_BEFORE_IDLE) {
                    GameController.Instance.EnableIdleMode(true);
                }
            }
        }
    }

    public void ToggleInfoPanel() {
    }

    /// <summary>
    /// Builds the benefit line shown under the description, using the labels' colour markup, where
    /// [-] closes a colour.
    /// </summary>
    public string PowerDetailsString() {
        string returnString = string.Empty;
        float currentLevelBenefit = Util.BenefitForGuardianPower(PowerDetails);
        // Temporarily raises the level to read the next level's benefit; the decrement after it
        // must stay paired with it, or the stored level would drift by one.
        PowerDetails.PowerLevel++;
        float nextLevelBenefit = Util.BenefitForGuardianPower(PowerDetails);
        PowerDetails.PowerLevel--;

        string powerBenefitString = string.Empty;
        string nextLevelBenefitString = string.Empty;

        // A MaxLevel of int.MaxValue stands for no cap.
        string maxLevelInfo = "NO MAX LEVEL.";
        if (PowerDetails.MaxLevel != int.MaxValue) {
            maxLevelInfo = "MAX LEVEL: " + Constants.PURPLE_TEXT + PowerDetails.MaxLevel + "[-]";
        }
        switch (PowerDetails.PowerType) {

            case PowerType.INCREASE_INFINITY_TOKENS_DROPPED:
                // Fractions are shown as whole percentages, so a benefit of 0.25 reads +25%.
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] TOKENS DROPPED";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_INFINITY_GEM_CHANCE:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] CHANCE FOR GEMS TO DROP";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_INFINITY_TOKEN_CHANCE:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] CHANCE FOR TOKENS TO DROP";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_GOLD_DROPPED:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] GOLD DROPPED";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_GOLD_DROP_FROM_CHESTS:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] GOLD FROM CHESTS";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_TAP_DAMAGE:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] TAP DAMAGE";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.INCREASE_TREASURE_CHESTS:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] MORE CHESTS";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.TRADE_TOKENS_FOR_DPS:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] MORE DPS";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "% DPS[-] NEXT LEVEL).";
                break;

            case PowerType.DECREASE_BOSS_HEALTH:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] LESS BOSS HEALTH";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] LESS BOSS HEALTH NEXT LEVEL).";
                break;

            case PowerType.DECREASE_MONSTERS_PER_LEVEL:
                // This benefit is a count, not a fraction, so it is not multiplied by 100.
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit).ToString("n0") + "[-] LESS MONSTERS PER LEVEL";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit).ToString("n0") + "[-] LESS NEXT LEVEL).";
                break;

            case PowerType.TEN_X_GOLD_CHANCE:
                // Two decimals here, so a benefit of 0.005 reads +0.50%.
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n2") + "%[-] CHANCE TO DROP 10X GOLD";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n2") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.IDLE_DPS:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] DPS WHEN IDLE";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            case PowerType.IDLE_GOLD:
                powerBenefitString = Constants.PURPLE_TEXT + "+" + (currentLevelBenefit * 100f).ToString("n0") + "%[-] GOLD WHEN IDLE";
                nextLevelBenefitString = "(" + Constants.PURPLE_TEXT + "+" + (nextLevelBenefit * 100f).ToString("n0") + "%[-] NEXT LEVEL).";
                break;

            // Unknown types leave both strings empty, so the result is just the max-level text or
            // a lone full stop.
            default:
                Debug.LogWarning("POWER DETAILS NOT IMPLEMENTED FOR POWER TYPE: " + PowerDetails.PowerType);
                break;
        }
        // At level 0 only the first level's benefit is offered; at MaxLevel only the current
        // benefit shows, with no next-level or cap text.
        if (PowerDetails.PowerLevel == 0) {
            returnString = nextLevelBenefitString + " " + maxLevelInfo;
        } else if (PowerDetails.PowerLevel == PowerDetails.MaxLevel) {
            returnString = powerBenefitString + ".";
        } else {
            returnString = powerBenefitString + " " + nextLevelBenefitString + " " + maxLevelInfo;
        }
        return returnString;
    }

}
