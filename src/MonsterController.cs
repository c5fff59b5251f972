/*
 * Runs the tap-to-fight loop for one monster at a time: it loads the monster prefabs a level
 * needs, picks and spawns a monster, applies tap damage, and on a kill pays out loot and schedules
 * the next fight. Awake keeps one persistent instance in the static Instance reference.
 * LoadMonstersForLevel sets the level details and refills MonstersForLevelHolder. NewFightRoutine
 * waits for those details, picks a monster (sometimes a treasure chest) and calls SpawnMonster,
 * which clones the loaded prefab. GetHit and DamageMonster act only while CurrentMonsterState is
 * ALIVE; a kill sets DEAD, spawns coins through SpawnCoins and SpawnCoin, and restarts
 * NewFightRoutine either directly or after a hero dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MonsterController : MonoBehaviour
{
    /// <summary>
    /// Prefab names that already have a clone under MonstersForLevelHolder; LoadMonstersForLevel
    /// adds and removes names here so each prefab is loaded only once.
    /// </summary>
    public List<string> CurrentlyLoadedMonsters = new List<string>();
    public static MonsterController Instance;
    public Transform CurrentScene;
    public Transform WayPointHolder;
    /// <summary>
    /// Holds one clone per prefab name, each named after its prefab; SpawnMonster finds a child by
    /// that name and clones it again for the fight.
    /// </summary>
    public GameObject MonstersForLevelHolder;
    public Transform SpawnedItemContainer;
    public UILabel TapsPerSecondLabel;
    public UILabel MonsterNameLabel;
    public UILabel MonsterHPLabel;
    public UISlider MonsterHPBar;
    public bool AllowCameraShakes = true;
    /// <summary>
    /// HP the current monster spawned with; DamageMonster divides CurrentHP by it to fill the HP
    /// bar.
    /// </summary>
    public Double StartingHP;
    public Double CurrentHP;
    public GameObject HitParticleEffectPrefab;
    public GameObject CriticalHitParticleEffectPrefab;
    public GameObject SmokePuffParticleEffectPrefab;
    public UIFont GoldFont;
    public UIFont NormalFont;
    public CharacterAnimator CurrentMonsterAnimator;
    /// <summary>
    /// Gates the flow: GetHit and DamageMonster need ALIVE, NewFightRoutine spawns only if the
    /// state is still READYTOSPAWN after its delay, and LoadMonstersForLevel sets LOADING.
    /// </summary>
    public MonsterState CurrentMonsterState;
    public TweenPosition CameraTweenPosition;
    public GameObject HitDamageLabel;
    public GameObject CoinPrefab;
    public GameObject InfinityTokenPrefab;
    public GameObject InfinityGemPrefab;
    /// <summary>
    /// While true, GetHit, DamageMonster and the spawn step of NewFightRoutine do nothing.
    /// </summary>
    public bool StopMonsterInteractions = false;

    /// <summary>
    /// Reused for every damage label so each tap doesn't allocate a new builder.
    /// </summary>
    private StringBuilder builder = new StringBuilder();
    private MonsterDetails CurrentMonsterDetails;
    /// <summary>
    /// Rest position captured in Start; every camera shake tweens back to it.
    /// </summary>
    private Vector3 originalCameraPosition;
    private LevelDetails CurrentLevelDetails;
    /// <summary>
    /// Cached graphics setting, refreshed once a second and compared with the particle-effect
    /// threshold before any particle is spawned.
    /// </summary>
    private int currentQualityLevel;
    /// <summary>
    /// Tap counters for the current second; GetHit increments them and ResetTapsPerSecond clears
    /// them.
    /// </summary>
    private int tapsThisSecond = 0;
    private int criticalTapsThisSecond = 0;
    /// <summary>
    /// Degrees added to the 180 degree yaw that turns a spawned monster toward the camera.
    /// </summary>
    private float platformMonsterRotationOffset = 10;

    #region MonoBehaviour functions

    // We wan things to be created once 
    void Awake()
    {
        // The sharedInstance of MonsterController to be null? This must be the first/only instance
        if (Instance == null)
        {
            // Mark this gameObject to NOT be destroyed when we load a new scene
            DontDestroyOnLoad(this.gameObject);

            // Create the singleton reference
            Instance = this;
        }
        else if (Instance != this)
        {
            //It's a 2nd instance of this sharedInstance and we dont want it so get rid of it.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Starts with no monster; a fight begins only when NewFightRoutine is started elsewhere.
    /// </summary>
    void Start()
    {
        CurrentMonsterState = MonsterState.NONE;

        // Must be captured before the first critical hit, because the shake always returns the
        // camera here.
        originalCameraPosition = CameraTweenPosition.transform.localPosition;

        // The first refresh comes after 5 seconds, so until then currentQualityLevel keeps its
        // default of zero.
        InvokeRepeating("SetCurrentQualityLevel", 5f, 1f);
        // Runs every second to turn the counters into per-second records.
        InvokeRepeating("ResetTapsPerSecond", 1f, 1f);

        if (DataController.Instance.debugMode)
        {

        }
        else
        {
            // Outside debug mode the taps-per-second label is hidden.
            TapsPerSecondLabel.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Clicked

    /// <summary>
    /// Saves a new best for taps and for critical taps in one second to the game state, then checks
    /// the matching achievement. Because GetHit stops counting at 100, the recorded best is at most
    /// 100.
    /// </summary>
    private void ResetTapsPerSecond()
    {
        if (tapsThisSecond > DataController.Instance.CurrentGameState.MaxTapsPerSecond)
        {
            DataController.Instance.CurrentGameState.MaxTapsPerSecond = tapsThisSecond;
            AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.TAPS_PER_SECOND);
        }

        if (criticalTapsThisSecond > DataController.Instance.CurrentGameState.MaxCriticalTapsPerSecond)
        {
            DataController.Instance.CurrentGameState.MaxCriticalTapsPerSecond = criticalTapsThisSecond;
            AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.CRITICAL_TAPS_PER_SECOND);
        }

        tapsThisSecond = 0;
        criticalTapsThisSecond = 0;
    }

    /// <summary>
    /// Falls back to the default level when the player has never stored a setting.
    /// </summary>
    private void SetCurrentQualityLevel()
    {
        currentQualityLevel = PlayerPrefs.GetInt(Constants.USER_PREF_GRAPHICS_QUALITY_LEVEL, Constants.DEFAULT_QUALITY_LEVEL);
    }

    /// <summary>
    /// Shrinks and nudges the killed monster, then destroys it after delay seconds. The scale tween
    /// waits 1 second and then runs for delay minus 1, so it ends exactly at destruction; for
    /// example, with a delay of 3 the monster holds for 1 second, shrinks for 2, and is destroyed
    /// at 3.
    /// </summary>
    public IEnumerator RemoveDeadMonster(float delay, GameObject deadMonster)
    {
        TweenScale monsterScale = deadMonster.AddComponent<TweenScale>();
        monsterScale.from = deadMonster.transform.localScale;
        monsterScale.to = new Vector3(0.01f, 0.01f, 0.01f);
        monsterScale.method = UITweener.Method.EaseIn;
        monsterScale.duration = delay - 1;
        monsterScale.delay = 1;
        monsterScale.PlayForward();

        TweenPosition pos = deadMonster.AddComponent<TweenPosition>();
        pos.from = deadMonster.transform.localPosition;
        // Pushes the body sideways by -1.5 to 1.5 and back along z by 1.5 to 3, over half a
        // second.
        pos.to = deadMonster.transform.localPosition + new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), 0f, (UnityEngine.Random.Range(1.5f, 3f)));
        pos.method = UITweener.Method.EaseOut;
        pos.duration = 0.5f;

        if (currentQualityLevel >= Constants.ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL)
        {
            // The smoke is parented to the dying monster at 0.5 on local z, with its start delayed
            // by the same delay.
            GameObject particle = Instantiate(SmokePuffParticleEffectPrefab) as GameObject;
            particle.transform.parent = deadMonster.transform;
            particle.transform.localPosition = new Vector3(0, 0, 0.5f);
            ParticleSystem p = particle.GetComponent<ParticleSystem>();
            p.startDelay = delay;
        }

        yield return new WaitForSeconds(delay);

        Destroy(deadMonster);
    }

    #endregion

    #region Fights, levels, spawning

    /// <summary>
    /// Picks and spawns the next monster. It is always started and stopped by name so that
    /// StopCoroutine("NewFightRoutine") elsewhere can cancel a pending spawn.
    /// </summary>
    public IEnumerator NewFightRoutine(float delay)
    {
        // Polls each frame until LoadMonstersForLevel has set the level details.
        while (CurrentLevelDetails == null)
        {
            yield return null;
        }

        // Set before the wait so that a state change during the delay (for example LOADING)
        // cancels this spawn at the check below.
        CurrentMonsterState = MonsterState.READYTOSPAWN;

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        bool found = false;

        if (CurrentMonsterState == MonsterState.READYTOSPAWN && !StopMonsterInteractions)
        {
            // The base chance is scaled by the power bonus; for example, a base of 0.1 with a
            // bonus of 0.5 gives 0.15.
            float treasureChestChance = Constants.TREASURE_CHEST_CHANCE;
            float treasureChestChancePowerBenefit = Util.CurrentPowerBenefitForPowerType(PowerType.INCREASE_TREASURE_CHESTS);
            treasureChestChance = treasureChestChance * (1 + treasureChestChancePowerBenefit);

            // Boss levels never roll a treasure chest.
            if (!Util.LevelIsABossLevel(CurrentLevelDetails.LevelNumber) && UnityEngine.Random.value < treasureChestChance)
            {
                List<MonsterDetails> treasureChestsForLevel = new List<MonsterDetails>();

                for (int i = 0; i < CurrentLevelDetails.Monsters.Count; i++)
                {
                    MonsterDetails details = CurrentLevelDetails.Monsters[i];

                    if (details.IsTreasureChest)
                    {
                        treasureChestsForLevel.Add(details);
                        found = true;
                    }
                }

                if (found)
                {
                    // Each chest in the level's list is equally likely.
                    CurrentMonsterDetails = treasureChestsForLevel[UnityEngine.Random.Range(0, treasureChestsForLevel.Count)];
                }
                else
                {
                    Debug.LogError("no treasure chest found for level " + CurrentLevelDetails.LevelNumber);
                    // With no chest defined, the routine restarts with no delay; found stays
                    // false, so this run spawns nothing.
                    StartCoroutine("NewFightRoutine", 0);
                }
            }
            else
            {
                // Draws random monsters until one is accepted. The first monster ever is taken as
                // is; on boss levels any draw is taken; otherwise the draw must have a different
                // name from the previous monster and must not be a chest.
                while (!found)
                {
                    MonsterDetails details = CurrentLevelDetails.Monsters[UnityEngine.Random.Range(0, CurrentLevelDetails.Monsters.Count)];

                    if (CurrentMonsterDetails == null)
                    {
                        CurrentMonsterDetails = details;
                        found = true;
                    }
                    else
                    {
                        if (Util.LevelIsABossLevel(CurrentLevelDetails.LevelNumber))
                        {
                            CurrentMonsterDetails = details;
                            found = true;
                        }
                        else if (details.MonsterName != CurrentMonsterDetails.MonsterName && !details.IsTreasureChest)
                        {
                            CurrentMonsterDetails = details;
                            found = true;
                        }
                    }
                }

                // One hero per five levels of the template's LevelNumber; for example, level 12
                // gives index 2.
                int heroNumber = (CurrentLevelDetails.LevelNumber / 5);
                HeroDetails hero = DataController.Instance.CurrentGameState.Heroes[heroNumber];

                if (!GameController.Instance.CinematicMode)
                {
                    // The intro dialog appears only before the first infinite reset, on a boss
                    // level, for a locked hero that has intro lines and whose dialog hasn't been
                    // seen. Passive DPS stays off until the dialog calls EnablePassiveDPS.
                    if (DataController.Instance.CurrentGameState.TimesGoneInfinite == 0 && hero.IntroDialog.Length > 0 && Util.LevelIsABossLevel(DataController.Instance.CurrentGameState.CurrentLevel) && hero.Unlocked == false && !Util.SeenDialogForLevel(DataController.Instance.CurrentGameState.CurrentLevel))
                    {
                        GameController.Instance.AllowPassiveDPS = false;
                        NotificationController.Instance.SpawnSyravelDialog(hero.IntroDialog, 1 + CurrentLevelDetails.LevelNumber / 5, GameController.Instance.EnablePassiveDPS);
                    }
                    else if (DataController.Instance.CurrentGameState.CurrentLevel == 1 && DataController.Instance.CurrentGameState.TimesGoneInfinite == 1 && PlayerPrefs.GetInt(Constants.USER_PREF_EVENT_TAPITY_GONE_INFINITE_DIALOG, 0) == 0)
                    {
                        // The preference is stored before the dialog opens, so this welcome-back
                        // dialog shows only once.
                        PlayerPrefs.SetInt(Constants.USER_PREF_EVENT_TAPITY_GONE_INFINITE_DIALOG, 1);
                        GameController.Instance.AllowPassiveDPS = false;
                        NotificationController.Instance.SpawnSyravelDialog(new string[] { "AHHHH! MONSTERS ARE  ... WAIT, HAVEN'T WE MET SOMEWHERE BEFORE?!", "AND YOU'RE CARRYING ACTIVE " + Constants.PURPLE_TEXT + "TOKENS OF INFINITY[-]!", "WELL, THESE MONSTERS SHOULD BE NO TROUBLE AT ALL FOR YOU NOW.", "LET'S SEE WHAT YOU'VE LEARNED." }, 1, GameController.Instance.EnablePassiveDPS);
                    }
                    else
                    {
                        GameController.Instance.AllowPassiveDPS = true;
                    }
                }
                else
                {
                    // Cinematic mode keeps passive DPS off.
                    GameController.Instance.AllowPassiveDPS = false;
                }
            }



            if (found)
            {
                // HP comes from the game's current level, not from the template level the monster
                // was chosen from.
                SpawnMonster(Util.HPForMonsterAtLevel(DataController.Instance.CurrentGameState.CurrentLevel, true), CurrentMonsterDetails.MonsterName, DataController.Instance.CurrentGameState.CurrentLevel, CurrentMonsterDetails.PrefabName);
            }
        }
    }

    /// <summary>
    /// Clones the loaded prefab at a fixed spot and sizes it. The scale is the prefab's scale times
    /// 0.5, times 1.25 on boss levels, times 1 + 0.2 per completed cycle of unique levels, with
    /// that last factor capped at 1.75. For example, a boss in the third cycle gets 0.5 × 1.25 ×
    /// 1.4 = 0.875.
    /// </summary>
    public void SpawnMonster(Double startingHP, String monsterName, int level, String prefabMonsterName)
    {
        GameObject newMonsterPrefab = MonstersForLevelHolder.transform.FindChild(prefabMonsterName).gameObject;
        GameObject instance = (GameObject)Instantiate(newMonsterPrefab, new Vector3(0f, -0.9f, 0f), Quaternion.Euler(0f, 180f + platformMonsterRotationOffset, 0f));
        instance.transform.localScale = instance.transform.localScale * 0.5f; //the monsters are bigger on the iPad

        if (Util.LevelIsABossLevel(level))
        {
            instance.transform.localScale = instance.transform.localScale * 1.25f;
        }

        // Every full cycle of unique levels, the monsters get a bit bigger
        int stageMultiple = (level - 1) / Constants.TOTAL_UNIQUE_LEVELS; // Return stage number, starting with 0
        // Stage 0 gives 1.0, stage 1 gives 1.2, and stage 4 would give 1.8, which is capped at
        // 1.75.
        float newScale = Mathf.Min(1f + (stageMultiple * 0.2f), 1.75f);
        instance.transform.localScale *= newScale;

        instance.transform.parent = CurrentScene;
        // GetHit, DamageMonster and LoadMonstersForLevel all reach the live monster through this
        // animator.
        CurrentMonsterAnimator = instance.GetComponent<CharacterAnimator>();
        MonsterHPBar.value = 1f;
        MonsterHPLabel.text = string.Empty + startingHP.MegaFormat();
        MonsterNameLabel.text = monsterName + ", LVL " + level;

        // A gold name marks a boss or a chest. This check uses the game's current level, while the
        // scaling above uses the level argument.
        if (Util.LevelIsABossLevel(DataController.Instance.CurrentGameState.CurrentLevel) || CurrentMonsterDetails.IsTreasureChest)
        {
            MonsterNameLabel.bitmapFont = GoldFont;
        }
        else
        {
            MonsterNameLabel.bitmapFont = NormalFont;
        }

        // HP is set before the state turns ALIVE, so damage can't land on stale values.
        CurrentHP = StartingHP = startingHP;
        CurrentMonsterState = MonsterState.ALIVE;
    }

    /// <summary>
    /// Handles one tap: it counts the tap, spawns a floating damage label, plays effects and sound,
    /// and passes the damage to DamageMonster.
    /// </summary>
    public void GetHit()
    {
        if (CurrentMonsterState == MonsterState.ALIVE && !StopMonsterInteractions)
        {
            GameController.Instance.EnableIdleMode(false);

            // Caps counted taps at 100 per second; extra taps deal no damage and spawn no label
            // until ResetTapsPerSecond clears the count.
            if (tapsThisSecond >= 100)
            {
                // frigging phones are locking up due to not being able to handle the amount of labels we're spawning

                return;
            }

            tapsThisSecond++;

            DataController.Instance.CurrentGameState.TapsMade = DataController.Instance.CurrentGameState.TapsMade + 1;
            AchievementsController.Instance.CheckAchievementGranted(AchievementRewardedByType.TAPS_TAPPED);

            GameObject go = Instantiate(HitDamageLabel) as GameObject;
            UILabel label = go.GetComponent<UILabel>();
            HitLabelAnimator labelAnimator = go.GetComponent<HitLabelAnimator>();
            labelAnimator.WayPointHolder = WayPointHolder;

            go.transform.parent = SpawnedItemContainer;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            // Element 0 is the damage; element 1 equal to exactly 1 marks a critical hit.
            Double[] damageArray = HeroController.Instance.GetHitValues();
            Double damage = damageArray[0];

            bool crit = damageArray[1] == 1;

            GameObject hitEffectGO;

            if (!crit)
            {
                if (currentQualityLevel >= Constants.ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL)
                {
                    hitEffectGO = Instantiate(HitParticleEffectPrefab) as GameObject;
                    // Parented to the main camera one unit ahead with a small random offset, then
                    // shifted 0.25 in world x, so the effect stays in view wherever the camera is.
                    hitEffectGO.transform.parent = Camera.main.transform;

                    hitEffectGO.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.25f, 0.25f), 1f);
                    hitEffectGO.transform.position += new Vector3(0.25f, 0f, 0f);
                }

                SoundController.PlayClip(SoundController.Instance.HitClip);
            }
            else
            {
                criticalTapsThisSecond++;

                // A critical hit doubles the label's font size and tints it pale blue-white.
                label.fontSize = (int)(label.fontSize * 2f);

                label.color = new Color(229f / 255f, 249f / 255f, 1f);

                if (currentQualityLevel >= Constants.ALLOW_PARTICLE_EFFECTS_QUALITY_LEVEL)
                {
                    hitEffectGO = Instantiate(CriticalHitParticleEffectPrefab) as GameObject;
                    hitEffectGO.transform.parent = Camera.main.transform;

                    hitEffectGO.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.25f, 0.25f), 1f);
                    hitEffectGO.transform.position += new Vector3(0.3f, 0f, 0f);
                }

                SoundController.PlayClip(SoundController.Instance.CriticalHitClip);


                if (AllowCameraShakes)
                {
                    // The shake starts from a random point within 0.3 of the camera's current
                    // position and eases back to the saved rest position; ResetToBeginning lets
                    // back-to-back criticals restart it.
                    CameraTweenPosition.from = (CameraTweenPosition.transform.localPosition + UnityEngine.Random.insideUnitSphere * 0.3f);
                    CameraTweenPosition.to = originalCameraPosition;
                    CameraTweenPosition.ResetToBeginning();
                    CameraTweenPosition.PlayForward();
                }
            }

            // Clears the shared builder before writing the "-damage" text.
            builder.Length = 0;
            builder.Append("-");
            builder.Append(damage.MegaFormat());
            label.text = builder.ToString();

            CurrentMonsterAnimator.PlayRandomHitAnimation();
            // Called last, because this hit may kill the monster and change the state.
            DamageMonster(damage);

            return;
        }
    }

    /// <summary>
    /// Lowers CurrentHP and, on a kill, runs the whole death sequence once; after that the state is
    /// DEAD, so later damage is ignored.
    /// </summary>
    public void DamageMonster(Double damage)
    {
        if (StopMonsterInteractions) return;


        if (CurrentMonsterState == MonsterState.ALIVE)
        {
            CurrentHP = CurrentHP - damage;

            // Anything under 1 HP counts as dead; for example, 0.4 left becomes 0 and ends the
            // fight.
            if (CurrentHP < 1)
            {
                CurrentHP = 0;
                CurrentMonsterState = MonsterState.DEAD;

                // The returned animation length times both the removal of the body and the boss
                // spawn delay.
                float deathAnimationTime = CurrentMonsterAnimator.PlayDeathAnimation();

                Double[] loot = Util.GoldForMonsterAtLevel(DataController.Instance.CurrentGameState.CurrentLevel, CurrentMonsterDetails.IsTreasureChest, true);
                Double coinValue = loot[0];

                // The second loot element holds the coin type as a number.
                CoinType currencyType = (CoinType)(int)loot[1];
                SpawnCoins(currencyType, coinValue);

                Double infinityTokensToSpawn = Util.InfinityTokensForLevel(DataController.Instance.CurrentGameState.CurrentLevel);
                // Tokens and gems drop only when the level grants at least one.
                if (infinityTokensToSpawn >= 1)
                {
                    SpawnCoins(CoinType.INFINITY_TOKEN, infinityTokensToSpawn);
                }

                int infinityGemsToSpawn = Util.InfinityGemsForLevel(DataController.Instance.CurrentGameState.CurrentLevel);
                if (infinityGemsToSpawn >= 1)
                {
                    SpawnCoins(CoinType.INFINITY_GEM, infinityGemsToSpawn);
                }

                StartCoroutine(RemoveDeadMonster(deathAnimationTime, CurrentMonsterAnimator.gameObject));

                // Boss levels wait for the death animation to finish; other levels use the fixed
                // spawn delay.
                float delay = Util.LevelIsABossLevel(DataController.Instance.CurrentGameState.CurrentLevel) ? deathAnimationTime : Constants.DELAY_NEW_MONSTER_SPAWN;

                //Syravel Hero Dialogue
                int heroNumber = (CurrentLevelDetails.LevelNumber / 5);
                HeroDetails hero = DataController.Instance.CurrentGameState.Heroes[heroNumber];

                // Before the first infinite reset, beating a locked hero's boss that has defeat
                // lines pauses the flow for a dialog. The pending fight is stopped, the state
                // returns to READYTOSPAWN and cinematic mode is set, and the dialog's callback
                // starts the next fight.
                if (DataController.Instance.CurrentGameState.TimesGoneInfinite == 0 && Util.LevelIsABossLevel(DataController.Instance.CurrentGameState.CurrentLevel) && hero.Unlocked == false && hero.DefeatedDialog.Length > 0)
                {
                    StopCoroutine("NewFightRoutine");

                    CurrentMonsterState = MonsterState.READYTOSPAWN;

                    GameController.Instance.CinematicMode = true;

                    NotificationController.Instance.SpawnSyravelDialog(hero.DefeatedDialog, 1 + CurrentLevelDetails.LevelNumber / 5, StartNewFightWithoutDelay);
                }
                else
                {
                    // Stopping first keeps only one fight routine running under this name.
                    StopCoroutine("NewFightRoutine");
                    StartCoroutine("NewFightRoutine", delay);
                }

                GameController.Instance.MonsterDied();
            }

            // The ratio goes through a string to become a float; after a kill CurrentHP is 0, so
            // the bar empties.
            MonsterHPBar.value = float.Parse((CurrentHP / StartingHP).ToString());
            MonsterHPLabel.text = CurrentHP <= 0 ? Constants.TEXT_DEAD : CurrentHP.MegaFormat();
        }
    }

    /// <summary>
    /// Callback from the defeat dialog that starts the next fight at once.
    /// </summary>
    void StartNewFightWithoutDelay()
    {
        // Cinematic mode is cleared before the restart. With no delay, the new routine reads it
        // before its first yield, inside StartCoroutine.
        GameController.Instance.CinematicMode = false;

        // Stopping first keeps only one fight routine running under this name.
        StopCoroutine("NewFightRoutine");
        StartCoroutine("NewFightRoutine", 0);
    }

    /// <summary>
    /// Swaps the prefab set for the current level after delay seconds. It cancels any pending spawn
    /// and sets LOADING so that taps and spawns wait until the level details are replaced.
    /// </summary>
    public IEnumerator LoadMonstersForLevel(float delay)
    {
        StopCoroutine("NewFightRoutine");
        CurrentMonsterState = MonsterState.LOADING;

        yield return new WaitForSeconds(delay);

        // The old monster is removed right away so no live animator is left from the previous
        // level.
        if (CurrentMonsterAnimator != null)
        {
            DestroyImmediate(CurrentMonsterAnimator.gameObject);
        }

        // Maps the game level onto a zero-based template index that wraps every
        // TOTAL_UNIQUE_LEVELS. For example, with 50 unique levels, level 1 gives 0, level 50 gives
        // 49 and level 51 gives 0; after the first cycle a 0 is bumped to 1, so template 0 is used
        // only the first time.
        int levelToLoadMonstersFrom = (DataController.Instance.CurrentGameState.CurrentLevel - 1) % Constants.TOTAL_UNIQUE_LEVELS;

        if (DataController.Instance.CurrentGameState.CurrentLevel > Constants.TOTAL_UNIQUE_LEVELS && levelToLoadMonstersFrom == 0)
        {
            levelToLoadMonstersFrom = levelToLoadMonstersFrom + 1;
        }

        CurrentLevelDetails = DataController.Instance.AllLevels[levelToLoadMonstersFrom];

        //destroy monsters that we don't need anymore
        List<GameObject> monstersToDestroy = new List<GameObject>();
        // Each loaded clone carries a CharacterAnimator, which this uses to find them.
        CharacterAnimator[] allChildren = MonstersForLevelHolder.GetComponentsInChildren<CharacterAnimator>();

        for (int i = 0; i < allChildren.Length; i++)
        {
            Transform gameMonster = allChildren[i].transform;
            bool destroyGameObject = true;

            for (int j = 0; j < CurrentLevelDetails.Monsters.Count; j++)
            {
                MonsterDetails details = CurrentLevelDetails.Monsters[j];

                // A clone is kept when any monster in the new template uses a prefab with the same
                // name as the clone.
                if (details.PrefabName == gameMonster.name)
                {
                    destroyGameObject = false;
                }
            }

            if (destroyGameObject)
            {
                CurrentlyLoadedMonsters.Remove(gameMonster.name);
                monstersToDestroy.Add(gameMonster.gameObject);
            }
        }

        for (int i = 0; i < monstersToDestroy.Count; i++)
        {
            GameObject g = monstersToDestroy[i];
            // Immediate destruction removes the clones before the asset unload below.
            DestroyImmediate(g);
        }

        // Frees assets that are no longer referenced and forces a garbage collection after the
        // clones are gone.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        //load monsters we haven't loaded yet
        for (int i = 0; i < CurrentLevelDetails.Monsters.Count; i++)
        {
            MonsterDetails monster = CurrentLevelDetails.Monsters[i];

            // Only prefabs with no clone yet are loaded from Resources.
            if (!CurrentlyLoadedMonsters.Contains(monster.PrefabName))
            {
                CurrentlyLoadedMonsters.Add(monster.PrefabName);
                GameObject prefabMonster = Resources.Load("Prefabs/Monsters/" + monster.PrefabName) as GameObject;
                GameObject myMonster = Instantiate(prefabMonster) as GameObject;
                // Naming the clone after its prefab is what lets SpawnMonster's FindChild and the
                // keep check above match it.
                myMonster.name = monster.PrefabName;
                myMonster.transform.parent = MonstersForLevelHolder.transform;
                myMonster.transform.localPosition = Vector3.zero;
            }
        }

        // Both controllers are told only after the new prefab set is in place.
        NotificationController.Instance.LevelLoaded();

        GameController.Instance.LevelLoadComplete();
    }

    /// <summary>
    /// Splits a loot value over several coin objects. Normal kills use 2 to 5 coins, bosses 8 to
    /// 12, chests 12 to 16 (overriding the boss range), and tokens and gems always 3 to 5.
    /// </summary>
    private void SpawnCoins(CoinType coinType, Double totalCoinValue)
    {
        int minCoins = 2;
        int maxCoins = 5;

        if (Util.LevelIsABossLevel(DataController.Instance.CurrentGameState.CurrentLevel))
        {
            minCoins = 8;
            maxCoins = 12;
        }

        if (CurrentMonsterDetails.IsTreasureChest)
        {
            minCoins = 12;
            maxCoins = 16;
        }

        if (coinType == CoinType.INFINITY_GEM || coinType == CoinType.INFINITY_TOKEN)
        {
            minCoins = 3;
            maxCoins = 5;
        }

        // Check for extreme cases

        // If we'll be multiplying the number of coins spawned, we need to ensure we don't spawn more coins than the total possible gold value if it'd be a small number
        if (totalCoinValue <= maxCoins)
        {
            // A small value lowers the maximum; for example, a value of 3 with a maximum of 5
            // allows at most 3 coins.
            maxCoins = (int)totalCoinValue;
        }

        // Just in case we still spawn more coins than there are gold to spawn, need to check again to make sure we still have more gold to spawn than the min coins
        if (totalCoinValue <= minCoins)
        {
            // For a value of 1, both bounds become 1, so a single coin is spawned.
            minCoins = 1; // Something is wrong somewhere. Should never spawn 0 or less coins
        }

        Double totalCoinValueLeft = totalCoinValue;

        // The integer form of Range excludes its upper bound, hence the + 1.
        int totalNumberOfCoins = UnityEngine.Random.Range(minCoins, maxCoins + 1); //inclusive

        int coinIndex = 0;

        do
        {
            // Each coin takes the remaining value divided by the coins still due. For example, 10
            // over 3 coins gives 3 (3.33 rounded), then 4 (7 / 2 = 3.5 rounded), then 3, leaving
            // 0.
            Double coinValue = totalCoinValueLeft / (totalNumberOfCoins - coinIndex);

            //if the coin value is small, make sure we round it to the nearest whole number. this is a bit of a compromise where the small coins might add up to be more than we expect. OR less. either way, I think it looks a little weird to have coins worth something like 13.2363
            if (coinValue < 10000000)
            {
                // Rounding applies only below 10,000,000; larger values keep their fractions.
                coinValue = Mathf.RoundToInt((float)coinValue);
            }

            totalCoinValueLeft = totalCoinValueLeft - coinValue;
            // Staggers the coins 0.05 seconds apart.
            float delay = 0.05f * coinIndex;

            StartCoroutine(SpawnCoin(coinValue, delay, coinType)); // Needed to make some edits to account for fractional gold coins spawning when it shouldn't have

            coinIndex++;
        }
        while (totalCoinValueLeft >= 0.9 && coinIndex > 0);
    }

    /// <summary>
    /// After the stagger delay, creates one coin of the given type and hands it its value and
    /// waypoints.
    /// </summary>
    private IEnumerator SpawnCoin(Double coinValue, float delay, CoinType coinType)
    {
        yield return new WaitForSeconds(delay);

        GameObject go = null;

        if (coinType == CoinType.GOLD_COIN)
        {
            go = Instantiate(CoinPrefab) as GameObject;
        }
        else if (coinType == CoinType.PLATINUM_COIN)
        {
            // Platinum reuses the gold coin prefab with the silver sprite and a white tint.
            go = Instantiate(CoinPrefab) as GameObject;
            UISprite coinSprite = go.GetComponent<CoinAnimator>().CoinSprite;
            coinSprite.spriteName = "silver_coin";
            coinSprite.color = Color.white;
        }
        else if (coinType == CoinType.INFINITY_TOKEN)
        {
            go = Instantiate(InfinityTokenPrefab) as GameObject;
        }
        else if (coinType == CoinType.INFINITY_GEM)
        {
            go = Instantiate(InfinityGemPrefab) as GameObject;
        }
        else
        {
            // An unknown type spawns nothing and is only logged.
            Debug.LogError("unsupported coin type:" + coinType);
            yield break;
        }

        CoinAnimator coinAnimator = go.GetComponent<CoinAnimator>();

        // Help distinguish between the Infinity Activating cutscene particles and the Infinity Coins that spawn on regular monster kills
        if (coinType == CoinType.INFINITY_TOKEN || coinType == CoinType.INFINITY_GEM)
        {
            coinAnimator.CoinSprite.depth++;
            coinAnimator.ValueGrantedLabel.depth++;
        }

        if (coinType == CoinType.INFINITY_GEM)
        {
            // Gems also carry the hero number for the current level.
            coinAnimator.HeroNumber = Util.HeroNumberForLevel(DataController.Instance.CurrentGameState.CurrentLevel);
        }

        // The CoinAnimator gets the value, type and waypoints; the coin starts at the container's
        // origin at unit scale.
        coinAnimator.CoinValue = coinValue;
        coinAnimator.CoinType = coinType;
        coinAnimator.WayPointHolder = WayPointHolder;

        go.transform.parent = SpawnedItemContainer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    #endregion
}
