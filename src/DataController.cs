/*
 * Holds the game's one persistent data object: level, monster, hero and guardian definitions plus
 * the player's GameState. LoadGame builds fresh definitions, then reads the main save, falls back
 * to the backup, and otherwise starts a new state; any loaded state has its descriptive hero and
 * guardian fields overwritten from the definitions and its lists resized to match them. Start
 * schedules repeating local, backup and cloud saves, each gated by debug, cinematic or
 * EnableCloudSaves flags. ResetGameWithCloudSave is a coroutine that swaps in a downloaded state
 * only when it shows more progress, pausing play while it rebuilds heroes, achievements and menu
 * state. InitDefaultData must run before either merge, because the merges index into DefaultHeroes
 * and DefaultGuardians by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataController : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, filled by the first Awake or by the first getter call, whichever
    /// comes first.
    /// </summary>
    private static DataController instance;

    /// <summary>
    /// One entry per level index from 1 to TOTAL_UNIQUE_LEVELS, each carrying the monsters whose
    /// ValidAreas contain that index; rebuilt every time InitDefaultData runs.
    /// </summary>
    public List<LevelDetails> AllLevels;
    List<MonsterDetails> AllMonsters;
    /// <summary>
    /// Fresh definitions that serve as the template for merging saved heroes and as the live hero
    /// list when a save has none; matched to saved heroes by list position, so their order must
    /// stay stable.
    /// </summary>
    List<HeroDetails> DefaultHeroes;
    List<GuardianDetails> DefaultGuardians;


    /// <summary>
    /// The serialized player state; it is replaced wholesale by LoadGame and by a successful cloud
    /// restore, so other code should read it through this field rather than keep its own reference.
    /// </summary>
    public GameState CurrentGameState;

    /// <summary>
    /// The flags below are read only while debugMode is true: resetSaveGame in LoadGame,
    /// debugSaveGame in SaveGameToFile, and the rest in DebugStuff.
    /// </summary>
    public bool debugMode;
    public bool debugTimeToKillCalcs;
    public bool unlockAllHeroes;
    public bool unlockAllSkills;
    public bool resetSaveGame;
    public bool debugSaveGame;

    public bool debugDamageNumbers;
    public double debugTapDamage;
    public double debugDPS;
    public int debugHighestClearedLevel;
    public int debugCurrentLevel;
    public double debugCurrentGold;
    /// <summary>
    /// Hero level assigned by both unlockAllSkills and unlockHeroesToLevel; it also sets which
    /// skills unlockHeroesToLevel marks as purchased.
    /// </summary>
    public int debugHeroLevels;
    /// <summary>
    /// Only whether this is above zero is read; the cutoff for which heroes unlock comes from
    /// CurrentGameState.CurrentLevel, not from this value.
    /// </summary>
    public int unlockHeroesToLevel;
    public double debugActiveInfinityTokens;

    public static List<string> Tips = new List<string>() {
        "HEROES WITH DPS WILL EARN GOLD FOR YOU EVEN WHEN THE GAME IS CLOSED.",
        "HIRE AND LEVEL UP HEROES TO DO MORE TAP AND PASSIVE DAMAGE",
        "DPS, DAMAGE-PER-SECOND IS HOW MUCH DAMAGE YOUR HEROES DO PER SECOND TO THE MONSTERS.",
        "GET STUCK ON A BOSS LEVEL? COME BACK LATER WHEN YOUR HEROES HAVE COLLECTED MORE GOLD FOR YOU!",
        "INFINITY TOKENS CAN DROP FROM LEVEL 30+ BOSSES.",
        "SAVE YOUR GAME TO THE CLOUD IN SETTINGS TO PROTECT AGAINST LOSING YOUR DEVICE.",
        "INFINITY TOKENS ARE INACTIVE AND GIVE NO BENEFIT UNTIL YOU GO INFINITE.",
        "GOING INFINITE RESTARTS THE GAME BUT WITH A DPS BOOST FROM ANY INFINITY TOKENS YOU'VE FOUND.",
        "EACH ACTIVE INFINITY TOKEN GIVES +10% DPS.",
        "INFINITY TOKENS ARE SAVED EACH TIME YOU GO INFINITE TO RESTART THE GAME.",
        "LONG-PRESS ON THE HERO LEVEL UP BUTTON TO BUY MULTIPLE LEVELS QUICKLY.",
        "THE SHOP SELLS THE POWER PACK: UNLOCK AUTO-LEVEL, HERO MULTI-LEVEL AND BUY ALL SKILLS FEATURES.",
        "GUARDIAN POWERS CAN BE BOUGHT FOR ACTIVE INFINITY TOKENS.",
        "LEVEL CONQUEST AND BANKING GUARDIAN POWERS TO GAIN MORE DPS AND GOLD WHEN YOU'RE NOT TAPPING.",
        "WANT MORE INFINITY TOKENS? CHECK OUT THE SHOP (IN THE MAIN MENU).",
        "GUARDIAN POWERS ARE SAVED EACH TIME YOU GO INFINITE.",
        "LEVELLING A HERO PAST 200 WILL GIVE EXTRA DPS MULTIPLIERS EVERY 25 LEVELS.",
        "INFINITY GEMS CAN DROP FROM LEVEL 105+ BOSSES, BOOST HERO DPS AND STAY EACH TIME YOU GO INFINITE.",
        "CLOUD SAVING IN SETTINGS CAN BE USED TO TRANSFER YOUR PROGRESS TO ANOTHER DEVICE.",
     };

    /// <summary>
    /// Lazily finds the scene's DataController, so callers can reach it before or after its Awake
    /// has run.
    /// </summary>
    public static DataController Instance
    {
        get
        {
            if (instance == null)
            {
                // Searches loaded objects by type; if the scene holds several, the one returned
                // becomes the singleton and Awake destroys the others.
                instance = (DataController)GameObject.FindObjectOfType(typeof(DataController));
                if (instance == null)
                {
                    Debug.LogError("No DataController Found");
                }
                else
                {
                    // The first successful lookup clears debugMode on the found object, before
                    // LoadGame or any save reads it.
                    instance.debugMode = false;
                    // Keeps the object across scene loads so the game state and the repeating
                    // saves survive scene changes.
                    DontDestroyOnLoad(instance);
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Going through the getter runs the search and the DontDestroyOnLoad setup even when this
        // is the first Awake.
        if (instance == null)
        {
            instance = Instance;
        }
        else if (instance != this)
        {
            // A second copy, for example one from a scene reloaded later, removes its whole
            // GameObject so only the first instance keeps saving.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Worked schedule: SaveGame runs at 0s and then every 10s, SaveGameBackup first at 5s and
        // then every 60s, and the cloud check first at 31s and then every 30s.
        float interval = 10f;
        // InvokeRepeating finds methods by their string names, so renaming any of these three
        // methods stops the matching save without an error.
        InvokeRepeating("SaveGame", 0f, interval);
        InvokeRepeating("SaveGameBackup", interval / 2, 60f);
        InvokeRepeating("SaveGameToCloud", 31f, 30f);
    }

    /// <summary>
    /// Every path through ResetGameWithCloudSave sets this back to true.
    /// </summary>
    public bool EnableCloudSaves;

    private void SaveGameToFile(string file)
    {
        // In debug mode a save happens only when debugSaveGame is set; outside debug mode saves
        // are skipped while CinematicMode is on, which keeps a cloud restore in progress from
        // being overwritten by a timed save.
        if ((debugMode && debugSaveGame) || (!debugMode && !GameController.Instance.CinematicMode))
        {
            // Stamped just before serializing, so the written file carries the moment it was
            // saved.
            CurrentGameState.SaveTime = DateTime.Now;
            Serializer.Save(file, CurrentGameState);
        }
    }

    public void SaveGame()
    {
        SaveGameToFile(Constants.SAVE_GAME_FILENAME);
    }

    public void SaveGameBackup()
    {
        SaveGameToFile(Constants.SAVE_GAME_BACKUP_FILENAME);
    }

    private void SaveGameToCloud()
    {
        if (!EnableCloudSaves)
        {
            return;
        }
        
        // Worked case: with CloudSaveTime 12 minutes in the past, elapsed is 720 seconds, above
        // 600, so an upload starts; at 8 minutes (480 seconds) the 30-second check does nothing.
        float elapsedSeconds = (float)(DateTime.Now - CurrentGameState.CloudSaveTime).TotalSeconds;
        float cloudInterval = 600f; // 600 = 10 minutes
        if (elapsedSeconds > cloudInterval)
        {
            ParseController.Instance.SaveGameToCloud();
        }
    }

    /// <summary>
    /// A coroutine, so it must be run with StartCoroutine; it reads a cloud save already written to
    /// local disk and either rejects it or replaces the whole current game with it.
    /// </summary>
    public IEnumerator ResetGameWithCloudSave()
    {
        MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
        // Reads the downloaded file by the cloud save name; a null result means it could not be
        // turned into a GameState.
        GameState cloudGameSaveState = Serializer.Load(Constants.CLOUD_SAVE_GAME_FILENAME);
        if (cloudGameSaveState == null)
        {
            Debug.Log("failed to convert downloaded save game to a GameState");
            EnableCloudSaves = true;
        }
        else if (!Util.GameStateHasMoreProgressThanCurrent(cloudGameSaveState))
        {
            Debug.Log("ignoring cloud save as less progress than current state");
            // Copying the cloud timestamp makes the 10-minute cloud interval count from that
            // upload instead of from an older local value.
            CurrentGameState.CloudSaveTime = cloudGameSaveState.CloudSaveTime;
            MenuController.Instance.UpdateCloudSaveText();
            Instance.EnableCloudSaves = true;
            NotificationController.Instance.SpawnGenericDialog("CLOUD SAVE NOT LOADED",
                                                               "YOU HAVE MORE PROGRESS IN YOUR CURRENT GAME THAN YOUR LAST CLOUD SAVE!",
                                                               "OK",
                                                               null,
                                                               null,
                                                               null,
                                                               MenuController.Instance.MenuUI);
        }
        else
        {
            // CLOUD SAVE GAME HAS MORE PROGRESS SO CARRY ON
            Debug.Log("got game state from cloud");

            // PREVENT ANYTHING FROM INTERFERING DURING LOAD
            GameController.Instance.CinematicMode = true;
            // Monster interactions stay stopped for the rest of this method; only CinematicMode is
            // turned back on further down.
            MonsterController.Instance.StopMonsterInteractions = true;
            float uiTime = NotificationController.Instance.Blackout();
            // Waiting for the blackout's own duration means the state swap happens while the
            // screen is covered.
            yield return new WaitForSeconds(uiTime);

            // ZAP ANY CURRENT DIALOGS BEFORE WE SWITCH MODES
            foreach (DialogController dialog in FindObjectsOfType<DialogController>())
            {
                // DestroyImmediate removes dialogs and coin animations within this frame, before
                // the state they refer to is replaced.
                DestroyImmediate(dialog.gameObject);
            }
            foreach (CoinAnimator coin in FindObjectsOfType<CoinAnimator>())
            {
                DestroyImmediate(coin.gameObject);
            }

            // RESET ALL DATA OBJECTS FROM ORIGINALS
            InitDefaultData();
            
            // LOAD CLOUD GAME STATE, WITH THE CURRENT DEFINITIONS LAID OVER IT AS FOR A LOCAL LOAD
            CurrentGameState = cloudGameSaveState;
            // InitDefaultData ran just above, so the merge uses fresh definitions rather than
            // objects that may already sit in the old state.
            UpdateLoadedHeroesAndSkills(CurrentGameState);
            UpdateLoadedGuardiansAndPowers(CurrentGameState);

            // PUT USER ON SUITABLE LEVEL IN CASE BOSS STUCK ON!
            if (CurrentGameState.CurrentLevel == Constants.INFINITY_LEVEL)
            {
                // Worked case: a save left on INFINITY_LEVEL, or on level 0 by the branch below,
                // with HighestClearedLevel 57, resumes on level 57.
                CurrentGameState.CurrentLevel = CurrentGameState.HighestClearedLevel;
            }
            else if (CurrentGameState.CurrentLevel < 1)
            {
                CurrentGameState.CurrentLevel = CurrentGameState.HighestClearedLevel;
            }

            AchievementsController.Instance.InitializeAchievements();
            // Heroes are rebuilt only after the merged state is in place, since they are built
            // from CurrentGameState.Heroes.
            HeroController.Instance.AddHeroes();

            if (CurrentGameState.AdsRemoved)
            {
                GameController.Instance.RemoveAds();
            }

            if (CurrentGameState.PowerPackPurchased)
            {
                MenuController.Instance.ShowPowerPackButtons(true);
                // Stored in PlayerPrefs as well as set on the menu, so auto-advance stays on after
                // a restart.
                PlayerPrefs.SetInt(Constants.USER_PREF_AUTO_ADVANCE_MODE_ON, 1);
                MenuController.Instance.AutoAdvanceMode = true;
                MenuController.Instance.SetAutoAdvanceButtonState();
            }
            else
            {
                MenuController.Instance.ShowPowerPackButtons(false);
                MenuController.Instance.AutoAdvanceMode = false;
            }

            // FORCE RE-CALCULATE OF ANY GOLD/INFINITY TOKEN BASED STUFF
            GameController.Instance.UpdateInfinityTokens(0, 0);
            // Zero amounts change nothing, but the calls rerun the gold and token recalculations
            // against the new state.
            GameController.Instance.UpdateGold(0);

            // BACK TO NORMAL
            GameController.Instance.CinematicMode = false;

            // GO TO LEVEL AND CLOSE MENU
            GameController.Instance.LevelSelected(CurrentGameState.CurrentLevel);
            // CinematicMode is already off here, so the level selection and the save further down
            // are no longer blocked.
            MenuController.Instance.DismissMenu();

            // WARN THE PLAYER!
            NotificationController.Instance.SpawnGenericDialog("GAME RESTORED!",
                                                               "GAME SAVE HAS BEEN LOADED FROM CLOUD. AW, THANKS CLOUD! " + Constants.GREEN_TEXT + ":)",
                                                               "GREAT!",
                                                               null,
                                                               null,
                                                               null,
                                                               MenuController.Instance.MenuUI);

            // KEEP EXISTING
            Instance.SaveGame();

            // Cloud saves stay off for a further second after the local save before being
            // re-enabled.
            yield return new WaitForSeconds(1f);

            // ENABLE IT AGAIN
            EnableCloudSaves = true;

            MenuController.Instance.UpdateCloudSaveText();
        }
    }

    /// <summary>
    /// Monsters must be built before levels, because each level collects its monsters from
    /// AllMonsters.
    /// </summary>
    private void InitDefaultData()
    {
        DefaultHeroes = InitializeHeroAndSkillDetails();
        DefaultGuardians = InitializeGuardianAndPowerDetails();
        AllMonsters = MonsterDetailsInitializer.InitializeMonstersData();
        AllLevels = InitializeLevelData(AllMonsters);
    }

    /// <summary>
    /// Startup load. The order is: defaults, optional debug wipe, main save, then backup, then a
    /// new state; after that, fill-ins and debug overrides, then achievements and heroes are built
    /// from the result.
    /// </summary>
    public void LoadGame()
    {
        InitDefaultData();

        if (debugMode)
        {
            Debug.LogWarning(">>>>>>>>>>>>>>><<<<<<<<<<<<<<<\n>>>>>>>>> USING DEBUG MODE <<<<<<<<<");
        }

        if (debugMode && resetSaveGame)
        {
            Debug.LogWarning("resetting save game for debug");
            // wipe traces
            File.Delete(Util.PathFromFileName(Constants.SAVE_GAME_FILENAME));
            File.Delete(Util.PathFromFileName(Constants.SAVE_GAME_BACKUP_FILENAME));
            // Also blanks the PlayerPrefs strings stored under the save file names, so nothing of
            // the old save is left there either.
            PlayerPrefs.SetString(Constants.SAVE_GAME_FILENAME, null);
            PlayerPrefs.SetString(Constants.SAVE_GAME_BACKUP_FILENAME, null);


        }



        CurrentGameState = Serializer.Load(Constants.SAVE_GAME_FILENAME);

        if (CurrentGameState != null)
        { 
            UpdateLoadedHeroesAndSkills(CurrentGameState);
            UpdateLoadedGuardiansAndPowers(CurrentGameState);
        }
        else
        {
            // SAVE GAME CORRUPTED? TRY BACKUP
            CurrentGameState = Serializer.Load(Constants.SAVE_GAME_BACKUP_FILENAME);

            if (CurrentGameState != null)
            { 
                Debug.Log("using backup save game!");
                // Records an analytics event so that fallbacks to the backup can be counted.
                Flurry.LogEvent("USED_BACKUP_SAVE_GAME");
                UpdateLoadedHeroesAndSkills(CurrentGameState);
                UpdateLoadedGuardiansAndPowers(CurrentGameState);
                // Writes the backup's contents back to the main save file, so the next load finds
                // a readable main file.
                SaveGame();
            }
            else
            {
                Debug.Log("no savegame, using defaults");
                // A new state skips the merge, so its hero and guardian lists are filled by the
                // count checks below.
                CurrentGameState = new GameState();
            }
        }
        // Older saves, main or backup, never counted lifetime tokens, so the total is seeded from
        // active plus inactive tokens. For example, 3 active and 2 inactive give 5.
        if (CurrentGameState.TotalInfinityTokensEarned == 0)
        {
            // The existing comment's example holds only while the stored total is exactly zero;
            // any nonzero total is left untouched.
            CurrentGameState.TotalInfinityTokensEarned += CurrentGameState.ActiveInfinityTokens + CurrentGameState.InactiveInfinityTokens;
        }
        // An empty saved hero list takes the default list object itself as the player's live
        // heroes.
        if (CurrentGameState.Heroes.Count == 0)
        {            
            Debug.Log("no saved heroes found, loading default");
            CurrentGameState.Heroes = DefaultHeroes;
        }
        if (CurrentGameState.Guardians.Count == 0)
        {
            Debug.Log("no saved guardians found, loading default");
            CurrentGameState.Guardians = DefaultGuardians;
        }

        if (debugMode)
        {
            // Runs after the lists are filled, so debug unlocks apply to whichever hero list is
            // now in use.
            DebugStuff();
        }

        AchievementsController.Instance.InitializeAchievements();
        HeroController.Instance.AddHeroes();
    }

    /// <summary>
    /// Overwrites gold, current level and highest cleared level from the inspector values
    /// unconditionally, so leaving them at zero sets zero.
    /// </summary>
    private void DebugStuff()
    { 
        CurrentGameState.CurrentGold = debugCurrentGold;
        CurrentGameState.CurrentLevel = debugCurrentLevel;
        CurrentGameState.HighestClearedLevel = debugHighestClearedLevel;


        // Tokens are applied only when positive; they replace the active count and are added to
        // the lifetime total, for example 5 active plus a stored total of 12 gives 17.
        if (debugActiveInfinityTokens > 0)
        {
            CurrentGameState.ActiveInfinityTokens = debugActiveInfinityTokens;
            CurrentGameState.TotalInfinityTokensEarned += debugActiveInfinityTokens;
        }


        if (unlockAllHeroes)
        {
            Debug.LogWarning("unlocking all heroes from debug setting");
            foreach (var heroDetails in CurrentGameState.Heroes)
            {
                heroDetails.Unlocked = true;
            }
        }

        if (unlockAllSkills)
        {
            foreach (var heroDetails in CurrentGameState.Heroes)
            {
                heroDetails.Unlocked = true;
                heroDetails.Hired = true;
                heroDetails.CurrentHeroLevel = debugHeroLevels;
                foreach (var skillDetails in heroDetails.Skills)
                {
                    skillDetails.Purchased = true;
                }
            }
        }

        if (unlockHeroesToLevel > 0)
        {
            foreach (var heroDetails in CurrentGameState.Heroes)
            {
                // Worked case: with CurrentLevel 50, heroes unlocking at level 49 or below are
                // hired and set to debugHeroLevels, while a hero unlocking at 50 is left
                // unchanged.
                if (heroDetails.HeroUnlockedLevel < CurrentGameState.CurrentLevel)
                {
                    heroDetails.Unlocked = true;
                    heroDetails.Hired = true;
                    heroDetails.CurrentHeroLevel = debugHeroLevels;

                    for (int i=0; i < heroDetails.Skills.Count; i++)
                    {
                        var s = heroDetails.Skills[i];
                        // With debugHeroLevels 100, skills unlocking at 10, 25 and 100 are bought,
                        // and one unlocking at 150 is not.
                        if (s.LevelUnlocked <= heroDetails.CurrentHeroLevel)
                        {
                            s.Purchased = true;
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Merges by list position: definition fields come from the defaults, while fields not copied
    /// here, such as Hired, Unlocked, CurrentHeroLevel and Purchased, keep their saved values.
    /// </summary>
    private void UpdateLoadedHeroesAndSkills(GameState saveGame)
    {
        for (int i = 0; i < saveGame.Heroes.Count; i++)
        {
            HeroDetails savedHero = saveGame.Heroes[i];
            HeroDetails defaultHero = DefaultHeroes[i];

            // ALWAYS REPLACE
            savedHero.HeroCost = defaultHero.HeroCost;
            savedHero.HeroDescription = defaultHero.HeroDescription;
            savedHero.HeroIconSpriteName = defaultHero.HeroIconSpriteName;
            savedHero.HeroName = defaultHero.HeroName;
            savedHero.HeroUnlockedLevel = defaultHero.HeroUnlockedLevel;
            savedHero.IntroDialog = defaultHero.IntroDialog;
            savedHero.DefeatedDialog = defaultHero.DefeatedDialog;

            // SKILLS TOO
            for (int s = 0; s < defaultHero.Skills.Count; s++)
            {
                // Only indices present in both lists are refreshed; the extra indices are handled
                // by the add and trim steps below.
                if (s < savedHero.Skills.Count)
                {
                    var savedSkill = savedHero.Skills[s];
                    var defaultSkill = defaultHero.Skills[s];

                    savedSkill.IconSpriteName = defaultSkill.IconSpriteName;
                    savedSkill.LevelUnlocked = defaultSkill.LevelUnlocked;
                    savedSkill.SkillCost = defaultSkill.SkillCost;
                    savedSkill.SkillDescription = defaultSkill.SkillDescription;
                    savedSkill.SkillEffectValue = defaultSkill.SkillEffectValue;
                    savedSkill.SkillName = defaultSkill.SkillName;
                    savedSkill.SkillType = defaultSkill.SkillType;
                }
            }

            // SOMETIMES A NEW SKILL WILL BE ADDED
            if (savedHero.Skills.Count < defaultHero.Skills.Count)
            {
                // Worked case: 3 saved skills and 5 defined ones append default skills 3 and 4,
                // which start in whatever state the definitions give them.
                for (int s = savedHero.Skills.Count; s < defaultHero.Skills.Count; s++)
                {
                    savedHero.Skills.Add(defaultHero.Skills[s]);
                }
            }

            if (defaultHero.Skills.Count < savedHero.Skills.Count)
            {
                bool removing = true;
                while (removing)
                {
                    // Drops the last skill on each pass until the counts match; for example, 6
                    // saved against 4 defined takes two passes.
                    savedHero.Skills.Remove(savedHero.Skills[savedHero.Skills.Count - 1]);
                    removing = savedHero.Skills.Count > defaultHero.Skills.Count;
                }
            }
        }

        // IN CASE OF NUMBER OF HEROES INCREASE
        if (saveGame.Heroes.Count < DefaultHeroes.Count)
        {
            // New heroes are appended at the end, so existing saved heroes keep their positions
            // and stay paired with the same definitions.
            for (int h = saveGame.Heroes.Count; h < DefaultHeroes.Count; h++)
            {
                saveGame.Heroes.Add(DefaultHeroes[h]);
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as the hero merge: names, titles and power definitions are
    /// refreshed by position, while saved progress fields not copied here are kept.
    /// </summary>
    private void UpdateLoadedGuardiansAndPowers(GameState saveGame)
    {
        // IN CASE GUARDIAN STUFF WAS ADDED AFTER GAME INCEPTION
        if (saveGame.Guardians == null)
        {
            // A save written before guardians existed gets the default guardian list object, which
            // the loop then pairs with itself.
            saveGame.Guardians = DefaultGuardians;
        }

        for (int i = 0; i < saveGame.Guardians.Count; i++)
        {
            GuardianDetails savedGuardian = saveGame.Guardians[i];
            GuardianDetails defaultGuardian = DefaultGuardians[i];

            // ALWAYS REPLACE
            savedGuardian.GuardianName = defaultGuardian.GuardianName;
            savedGuardian.GuardianTitle = defaultGuardian.GuardianTitle;

            // POWERS
            for (int s = 0; s < defaultGuardian.Powers.Count; s++)
            {
                if (s < savedGuardian.Powers.Count)
                {
                    var savedPower = savedGuardian.Powers[s];
                    var defaultPower = defaultGuardian.Powers[s];

                    savedPower.IconSpriteName = defaultPower.IconSpriteName;
                    savedPower.PowerDescription = defaultPower.PowerDescription;
                    savedPower.PowerName = defaultPower.PowerName;
                    savedPower.PowerType = defaultPower.PowerType;
                    // MaxLevel is refreshed from the definitions; any saved power level is kept as
                    // it is and is not compared against the new maximum here.
                    savedPower.MaxLevel = defaultPower.MaxLevel;
                }
            }

            // SOMETIMES A NEW POWER WILL BE ADDED
            if (savedGuardian.Powers.Count < defaultGuardian.Powers.Count)
            {
                for (int s = savedGuardian.Powers.Count; s < defaultGuardian.Powers.Count; s++)
                {
                    savedGuardian.Powers.Add(defaultGuardian.Powers[s]);
                }
            }

            if (defaultGuardian.Powers.Count < savedGuardian.Powers.Count)
            {
                bool removing = true;
                while (removing)
                {
                    // Trims trailing powers one at a time until the saved count equals the defined
                    // count.
                    savedGuardian.Powers.Remove(savedGuardian.Powers[savedGuardian.Powers.Count - 1]);
                    removing = savedGuardian.Powers.Count > defaultGuardian.Powers.Count;
                }
            }
        }

        // IN CASE OF NUMBER OF GUARDIANS INCREASE
        if (saveGame.Guardians.Count < DefaultGuardians.Count)
        {
            // Guardians added to the definitions are appended after the saved ones, keeping
            // positional pairing for the earlier ones.
            for (int h = saveGame.Guardians.Count; h < DefaultGuardians.Count; h++)
            {
                saveGame.Guardians.Add(DefaultGuardians[h]);
            }
        }
    }


    private List<LevelDetails> InitializeLevelData(List<MonsterDetails> monsters)
    {
        List<LevelDetails> levels = new List<LevelDetails>();

        // Level indices are 1-based and inclusive, so TOTAL_UNIQUE_LEVELS levels are built, the
        // first being level 1.
        for(int i = 1; i <= Constants.TOTAL_UNIQUE_LEVELS; i++)
        {            
            List<MonsterDetails> monstersForLevel = new List<MonsterDetails>();
            // NOTE: we get the monsters here so that its easy to pass monsters into the LevelController
            foreach (MonsterDetails monsterInList in monsters)
            {
                for (int j = 0; j < monsterInList.ValidAreas.Length; j++)
                {
                    // A monster is added once for each matching entry, so an area listed twice in
                    // ValidAreas adds that monster twice to the level.
                    if (i == monsterInList.ValidAreas[j])
                    {
                        monstersForLevel.Add(monsterInList);
                    }
                }
            }
            // Every index gets a level, even one whose monster list is empty.
            levels.Add(new LevelDetails(i, monstersForLevel));
        }

        return levels;
    }

    List<HeroDetails> InitializeHeroAndSkillDetails()
    {
        // Returns new definition objects on each call, which is what lets a cloud restore rebuild
        // its defaults through InitDefaultData.
        return HeroDetailsInitializer.InitializeHeroAndSkillDetails();
    }

    List<GuardianDetails> InitializeGuardianAndPowerDetails()
    {
        return GuardianDetailsInitializer.InitializeGuardianAndPowerDetails();
    }
}
