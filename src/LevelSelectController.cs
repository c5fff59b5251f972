/*
 * Drives a level-select carousel and loads the scenery for the current level through a single
 * instance that persists across scene loads. InitWithLevelToShowAndHighestLevelCleared fills five
 * button slots around a centre level, limited to levels already cleared plus the next one. The
 * arrow handlers and Update share the press flags, currentLevelShowing, scrollSpeed and
 * shiftAmount: a quick tap steps one level on release, while a hold auto-steps at a rate that
 * keeps speeding up. LoadScenery is a coroutine that picks a scene prefab and sky from the level's
 * band, reuses the loaded scene when its name matches, and raises LevelLoaded when done.
 */
using Parse;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelSelectController : MonoBehaviour
{
    public static	LevelSelectController			Instance;

    public  GameObject                      LevelSelect;
    public	GameObject						levelSelectButtonPrefab;
    /// <summary>
    /// Must hold at least five controllers: index 2 is the centre level, 0 and 1 the two before it,
    /// 3 and 4 the two after.
    /// </summary>
    public	List<LevelSelectButtonController> ButtonControllers = new List<LevelSelectButtonController>();
    public  Transform                       SceneParent;
    /// <summary>
    /// Holds at most one scene here; entry 0 is compared by name to decide whether to replace it.
    /// </summary>
    public  List<GameObject>                CurrentlyLoadedScenes = new List<GameObject>();
    public  UIFont                          GoldenFont;
    public  UIButton                        LeftLevelSelectButton;
    public  UIButton                        RightLevelSelectButton;
    /// <summary>
    /// False while LoadScenery is running and true once the scene is in place.
    /// </summary>
    public  bool                            LevelLoaded;

    /// <summary>
    /// One-based level number shown in the centre slot.
    /// </summary>
    private int                             currentLevelShowing;
    private float                           scrollSpeed = 1f;
    private float                           scrollSpeedMax = 100f;
    private float                           scrollSpeedAcceleration = 0.75f;
    private bool                            rightLevelSelectArrowPressed;
    private bool                            leftLevelSelectArrowPressed;
    /// <summary>
    /// Grows by scrollSpeed per second while an arrow is held; each time it passes 1, one level is
    /// stepped.
    /// </summary>
    private float                           shiftAmount;
    /// <summary>
    /// Read on release to tell a tap from a hold.
    /// </summary>
    private DateTime                        levelSelectButtonPressStartTime;

    void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys itself.
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
            Destroy(gameObject);
    }

    void Update()
    {
        if ( rightLevelSelectArrowPressed || leftLevelSelectArrowPressed )
        {
            // The speed grows by a factor of 1 + deltaTime × 0.75 each frame, which comes to about
            // e^(0.75t) over time, capped at 100.
            scrollSpeed *= 1 + Time.deltaTime * scrollSpeedAcceleration;
            scrollSpeed = Mathf.Min(scrollSpeedMax, scrollSpeed);
            // Starting from speed 1, shiftAmount first passes 1 after about three quarters of a
            // second of holding.
            shiftAmount += Time.deltaTime * scrollSpeed;

            if ( shiftAmount > 1 )
            {
                if( rightLevelSelectArrowPressed )
                {
                    // A false return means the next level is out of range, so the flag is cleared
                    // to end the hold.
                    if ( !InitWithLevelToShowAndHighestLevelCleared(currentLevelShowing+1) )
                        rightLevelSelectArrowPressed = false;
                } else {
                    if ( !InitWithLevelToShowAndHighestLevelCleared(currentLevelShowing-1) )
                        leftLevelSelectArrowPressed = false;
                }
                // Reset to zero rather than reduced by 1, so any overshoot is dropped and at most
                // one level is stepped per frame.
                shiftAmount = 0;
            }
        }
    }

    public bool InitWithLevelToShowAndHighestLevelCleared( int levelToShow )
    {
        // The valid range is 1 to HighestClearedLevel+1, so the next unplayed level can be shown;
        // for example, with 5 cleared, levels 1 to 6 are allowed.
        if ( levelToShow < 1 || levelToShow > DataController.Instance.CurrentGameState.HighestClearedLevel+1 )
            return false;

        currentLevelShowing = levelToShow;

        int highestClearedLevel = DataController.Instance.CurrentGameState.HighestClearedLevel;

        // Every slot is hidden first, so a slot with no level to show stays hidden.
        foreach ( LevelSelectButtonController controller in ButtonControllers )
            controller.gameObject.SetActive(false);

        // The flag is true only when this slot holds the next level still to be played.
        ButtonControllers[2].SetupWithLevel(
            levelToShow,
            levelToShow == DataController.Instance.CurrentGameState.HighestClearedLevel+1);
        ButtonControllers[2].gameObject.SetActive(true);

        if ( levelToShow > 1 )
        {
            ButtonControllers[1].SetupWithLevel(
                levelToShow-1,
                false);
            ButtonControllers[1].gameObject.SetActive(true);
        }

        if ( levelToShow > 2 )
        {
            ButtonControllers[0].SetupWithLevel(
                levelToShow-2,
                false);
            ButtonControllers[0].gameObject.SetActive(true);
        }

        // With 5 cleared and levelToShow 4, slot 3 gets level 5 with the flag false and slot 4
        // gets level 6 with the flag true; with levelToShow 6, both stay hidden.
        if ( highestClearedLevel+1 > levelToShow )
        {
            ButtonControllers[3].SetupWithLevel(
                levelToShow+1,
                levelToShow+1 == DataController.Instance.CurrentGameState.HighestClearedLevel+1);
            ButtonControllers[3].gameObject.SetActive(true);
        }

        if ( highestClearedLevel+1 > levelToShow+1 )
        {
            ButtonControllers[4].SetupWithLevel (
                levelToShow+2,
                levelToShow+2 == DataController.Instance.CurrentGameState.HighestClearedLevel+1);
            ButtonControllers[4].gameObject.SetActive(true);
        }

        // Level 1 has nothing before it, so the left arrow is hidden.
        if ( levelToShow < 2 )
            LeftLevelSelectButton.gameObject.SetActive(false);
        else
            LeftLevelSelectButton.gameObject.SetActive(true);

        // At the highest reachable level there is nothing after it, so the right arrow is hidden.
        if ( currentLevelShowing == highestClearedLevel+1 )
			RightLevelSelectButton.gameObject.SetActive(false);
        else
            RightLevelSelectButton.gameObject.SetActive(true);

        return true;
    }

    public string NameForLevel( int level )
    {
        if ( level == Constants.INFINITY_LEVEL )
            return "INFINITY";
		
		// This is a zero-based position within the repeating cycle. Levels 1 to 9 give VILLAGE;
		// after that each band is ten levels wide, so level 10 (levelMod 9) gives THE GLADE. In
		// C#, levels at or below 0 give a negative remainder, which falls into the first band.
		int levelMod = (level - 1) % Constants.TOTAL_UNIQUE_LEVELS;
		
        if ( levelMod < 9 )
            return "VILLAGE";
        if ( levelMod < 19 )
            return "THE GLADE";
        if ( levelMod < 29 )
            return "SKY DOJO";
        if ( levelMod < 39 )
            return "SKY PALACE";
        if ( levelMod < 49 )
            return "DUNGEON";
        if ( levelMod < 59 )
            return "THE CRYPT";
        if ( levelMod < 69 )
            return "COURTYARD";
        if ( levelMod < 79 )
            return "THE RUINS";
        if ( levelMod < 89 )
            return "CLOUD TEMPLE";

        return "CLOUD TOWER";
    }

    /// <summary>
    /// The new scenery is chosen only after the delay, and LevelLoaded stays false the whole time.
    /// </summary>
    public IEnumerator LoadScenery( float delay )
    {
        LevelLoaded = false;
        yield return new WaitForSeconds(delay);

        string sceneToLoad = string.Empty;

        GameState CurrentGameState = DataController.Instance.CurrentGameState;
        // The bands below use the same thresholds as NameForLevel, but each maps to its own prefab
        // name and sky.
        if ( CurrentGameState.CurrentLevel == Constants.INFINITY_LEVEL )
        {
            sceneToLoad = "infinity";

            // This branch sets the skybox but leaves the camera's clearFlags as they were.
            UnityEngine.Material InfinitySkyboxMaterial = Resources.Load("Materials/DarkNightSky") as UnityEngine.Material;
            RenderSettings.skybox = InfinitySkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 9 )
        {
            sceneToLoad = "village";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material VillageSkyboxMaterial = Resources.Load("Materials/SunnySky") as UnityEngine.Material;
            RenderSettings.skybox = VillageSkyboxMaterial;
        }
		else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 19 )
        {
            sceneToLoad = "glade";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material VillageSkyboxMaterial = Resources.Load("Materials/SunnySky") as UnityEngine.Material;
            RenderSettings.skybox = VillageSkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 29 )
        {
            sceneToLoad = "pit";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material DojoSkyboxMaterial = Resources.Load("Materials/SunnySky") as UnityEngine.Material;
            RenderSettings.skybox = DojoSkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 39 )
        {
            sceneToLoad = "dojo";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material DojoSkyboxMaterial = Resources.Load("Materials/SunnySky") as UnityEngine.Material;
            RenderSettings.skybox = DojoSkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 49 )
        {
            sceneToLoad = "dungeon";
            // The dungeon and crypt bands clear to a solid colour and leave RenderSettings.skybox
            // unchanged.
            Camera.main.clearFlags = CameraClearFlags.Color;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 59 )
        {
            sceneToLoad = "crypt";
            Camera.main.clearFlags = CameraClearFlags.Color;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 69 )
        {
            sceneToLoad = "courtyard";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material TempleSkyboxMaterial = Resources.Load("Materials/PurpleSky") as UnityEngine.Material;
            RenderSettings.skybox = TempleSkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 79 )
        {
            sceneToLoad = "templeCombined";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material TempleSkyboxMaterial = Resources.Load("Materials/PurpleSky") as UnityEngine.Material;
            RenderSettings.skybox = TempleSkyboxMaterial;
        }
        else if ( (CurrentGameState.CurrentLevel-1) % Constants.TOTAL_UNIQUE_LEVELS < 89 )
        {
            sceneToLoad = "cloudDungeon";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material CloudDungeonSkyboxMaterial = Resources.Load("Materials/NightSky") as UnityEngine.Material;
            RenderSettings.skybox = CloudDungeonSkyboxMaterial;
        }
        else
        {
            sceneToLoad = "cloudTower";
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            UnityEngine.Material CloudDungeonSkyboxMaterial = Resources.Load("Materials/NightSky") as UnityEngine.Material;
            RenderSettings.skybox = CloudDungeonSkyboxMaterial;
        }

        bool loadScene = false;

        // A loaded scene is kept when its name matches, which avoids creating it again when the
        // band is unchanged.
        if ( CurrentlyLoadedScenes.Count > 0 && sceneToLoad != CurrentlyLoadedScenes[0].name)
        {
            // Destroying immediately rather than at frame end means UnloadUnusedAssets no longer
            // sees the old scene as using its assets.
            DestroyImmediate(CurrentlyLoadedScenes[0]);
            CurrentlyLoadedScenes.Remove(CurrentlyLoadedScenes[0]);
            loadScene = true;

            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        // On the first call the list is empty, so the scene is always created.
        if ( CurrentlyLoadedScenes.Count == 0 )
            loadScene = true;

        if ( loadScene )
        {
            GameObject scene = Instantiate(Resources.Load("Prefabs/Scenes/" + sceneToLoad)) as GameObject;
            scene.transform.parent = SceneParent;

            // Unity appends "(Clone)" to instantiated names, so renaming lets the name check above
            // match on the next call.
            scene.name = sceneToLoad;

            CurrentlyLoadedScenes.Add(scene);
        }

        LevelLoaded = true;
    }

    public void OnRightLevelSelectButtonPressed()
    {
        // Only one direction scrolls at a time: pressing one arrow while the other is held is
        // ignored.
        if ( !leftLevelSelectArrowPressed )
        {
            CommonLevelScrollInit();
            rightLevelSelectArrowPressed = true;
        }
    }
    public void OnRightLevelSelectButtonRelease()
    {
        rightLevelSelectArrowPressed = false;

        // A press shorter than half a second is handled as a tap and steps one level. A longer
        // press relies on Update's auto-stepping instead.
        if ( (DateTime.Now - levelSelectButtonPressStartTime).TotalSeconds < 0.5f )
            InitWithLevelToShowAndHighestLevelCleared(currentLevelShowing+1);
    }
    public void OnLeftLevelSelectButtonPressed()
    {
        if ( !rightLevelSelectArrowPressed )
        {
            CommonLevelScrollInit();
            leftLevelSelectArrowPressed = true;
        }
    }
    public void OnLeftLevelSelectButtonRelease()
    {
        leftLevelSelectArrowPressed = false;

        if ( (DateTime.Now - levelSelectButtonPressStartTime).TotalSeconds < 0.5f )
            InitWithLevelToShowAndHighestLevelCleared(currentLevelShowing-1);
    }

    /// <summary>
    /// Called at the start of each press, so every hold begins at speed 1 with no built-up shift.
    /// </summary>
    void CommonLevelScrollInit()
    {
        scrollSpeed = 1.0f;
        shiftAmount = 0f;
        levelSelectButtonPressStartTime = DateTime.Now;
    }
}
