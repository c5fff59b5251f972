/*
 * Connects the game to a Parse backend: user registration, login, promo-code redemption, and
 * upload and download of the save game as a file on the user record. Parse tasks finish on
 * background threads, so every continuation that touches Unity or game objects is queued through
 * Loom.QueueOnMainThread. Loading goes LoadCloudSave → DownloadCloudSave, which stores the cloud
 * copy locally under CLOUD_SAVE_GAME_FILENAME and then either resets the game with it or, when
 * saving, goes on to CloudSaveIfCurrentGameHasMoreProgress. That method compares the copy with the
 * current game and only then calls OverwriteCloudSave. The menu's cloud state is updated at each
 * step.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class ParseController : MonoBehaviour {
	
	/// <summary>
	/// Set by Awake to the single surviving instance; other scripts start cloud saves through it.
	/// </summary>
	public static ParseController Instance;
	
    /// <summary>
    /// Runs the same compare-then-upload path as a normal cloud save.
    /// </summary>
    public void TestSave()
    {
        SaveGameToCloud();
    }

    /// <summary>
    /// Downloads the cloud save and replaces the current game with it, without uploading
    /// afterwards.
    /// </summary>
    public void TestLoad()
    {
        StartCoroutine(LoadCloudSave(false));
    }
	
	// Use this for initialization
	void Awake () {
		// The first instance persists across scene loads; duplicates are destroyed.
		if(Instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		}
		else if(Instance != this)
		{
			Destroy (this.gameObject);
		}
		
		// Every Parse continuation in this class relies on Loom.QueueOnMainThread, and Loom is
		// initialized here in Awake before any of those calls can happen.
		Loom.Initialize();
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// Signs up a new Parse user; on success the menu shows the user as logged in and the current
	/// game is uploaded straight away.
	/// </summary>
	public void RegisterUser(string username, string email, string password)
	{
		// Create the ParseUser
		ParseUser user = new ParseUser()
		{
			Username = username,
			Password = password,
			Email = email
		};
		
		// Sign up the user asynchronously
		user.SignUpAsync().ContinueWith(t => {
			if (t.IsCanceled) {
			} else if (t.IsFaulted) {

				// Only the first inner exception of the faulted task is used for the message and
				// the checks below.
				Exception ex = t.Exception.InnerExceptions[0];
                // The continuation runs off the main thread, so the menu and dialog calls are
                // queued to Unity's main thread.
                Loom.QueueOnMainThread(() =>
				{
                    MenuController.Instance.SetCloudState(CloudState.DEFAULT);
					Debug.LogWarning("create exception: " + ex.ToString() + " message: >" + ex.Message + "<");
					// A "400 Bad Request" in the message is taken to mean the username or email is
					// already registered; any other error shows the raw message.
					if (ex.Message.IndexOf ("400 Bad Request", StringComparison.OrdinalIgnoreCase) != -1)
					{
						NotificationController.Instance.SpawnGenericDialog ("REGISTRATION ERROR", "USERNAME OR EMAIL ALREADY IN USE. PLEASE TRY ANOTHER ONE.\n" + ex.Message, "OK", null,
						                                                    null, null, MenuController.Instance.MenuUI);
					}
					else
					{
						NotificationController.Instance.SpawnGenericDialog ("REGISTRATION ERROR", "OOPS, SOMETHING WENT WRONG:\n" + ex.Message, "OK", null, null, null, MenuController.Instance.MenuUI);
					}
				});
			} else {
				Loom.QueueOnMainThread(() =>
				{
					Debug.Log ("user registered");
					MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
					NotificationController.Instance.SpawnGenericDialog ("SUCCESS!", "YOU'RE NOW REGISTERED AND, AS LONG AS YOU'RE CONNECTED TO THE INTERNET, THE GAME WILL AUTO SAVE PROGRESS TO THE CLOUD.", 
                        "GREAT!", null, null, null, MenuController.Instance.MenuUI);
                    // A new account has no cloud file to compare against, so the upload skips
                    // CloudSaveIfCurrentGameHasMoreProgress.
                    StartCoroutine(OverwriteCloudSave());
				});
			}
		});
	}

	/// <summary>
	/// Logs in and, on success, fetches the user's cloud save and loads it into the game; any
	/// failure returns the menu to the DEFAULT cloud state.
	/// </summary>
	public void Login(string username, string password)
	{
		MenuController.Instance.SetCloudState (CloudState.LOGGING_IN);
		Debug.LogWarning ("trying login");
		ParseUser.LogInAsync(username, password).ContinueWith(t => {		
			if (t.IsCanceled) {
				// handle cancellation here
				Loom.QueueOnMainThread (() => {Debug.LogWarning ("login got cancelled message"); MenuController.Instance.SetCloudState(CloudState.DEFAULT);});
			}
			else if (t.IsFaulted)
			{
				Exception e = t.Exception.InnerExceptions[0];

				Loom.QueueOnMainThread(() =>
				{
					Debug.LogWarning("login failed: " + e.Message);
					MenuController.Instance.SetCloudState(CloudState.DEFAULT);
					// A "404 Not Found" or Java FileNotFoundException message is reported as bad
					// credentials; other errors show the raw message.
					if (e.Message.IndexOf ("404 Not Found", StringComparison.OrdinalIgnoreCase) != -1 ||
						e.Message.IndexOf ("java.io.FileNotFoundException", StringComparison.OrdinalIgnoreCase) != -1)
					{
						NotificationController.Instance.SpawnGenericDialog ("LOGIN ERROR", "INVALID USERNAME OR PASSWORD, PLEASE TRY AGAIN", "OK", null, null, null, MenuController.Instance.MenuUI);
					}
					else
					{
						NotificationController.Instance.SpawnGenericDialog ("LOGIN ERROR", "OOPS, SOMETHING WENT WRONG:\n" + e.Message, "OK", null, null, null, MenuController.Instance.MenuUI);
					}
				});
			}
			else
			{
				Loom.QueueOnMainThread(() =>
				{
					Debug.Log("login worked");
					MenuController.Instance.SetCloudState(CloudState.LOADING_CLOUD_SAVE);
                    // Passing false means the downloaded save replaces the current game rather
                    // than being compared for an upload.
                    StartCoroutine(LoadCloudSave(false));
				});
			}
		});
	}

	/// <summary>
	/// Looks up a PromoCode record by codeID, grants its tokens and power pack once, and then marks
	/// it consumed on the server.
	/// </summary>
	public void RedeemCode(string code)
	{
        Debug.Log ("trying code redeem");
		// Shared by both continuations: it is set only when the query succeeds, so it stays null
		// after a failed lookup and the final continuation shows the error dialog.
		ParseObject codeResult = null;
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("PromoCode")
			.WhereEqualTo("codeID", code);
			
		query.FirstAsync().ContinueWith (t => {
			if (t.IsFaulted)
			{
				Exception e = t.Exception.InnerExceptions[0];
				Debug.LogWarning ("Parse exception getting code: " + e.Message);
			}
			else
			{
				codeResult = t.Result;
				Loom.QueueOnMainThread(() =>
				{
					bool consumed = false;
					// A record whose consumed field cannot be read is treated as unused.
					try
					{
						consumed = codeResult.Get<bool>("consumed");
					}
					catch (Exception e)
					{
						Debug.Log ("error checking if code used:" + e.Message);
					}
					if (consumed)
					{
						NotificationController.Instance.SpawnGenericDialog ("OOPS!", "THIS CODE HAS ALREADY BEEN USED.", "OK", null, null, null, MenuController.Instance.MenuUI);
					}
					else
					{
						// Tokens are granted only when the count is positive.
						int tokens = codeResult.Get<int>("infinityTokens");
						bool packUnlocked = codeResult.Get<bool>("powerPack");

						Debug.Log ("tokens:" + tokens + " pack:" + packUnlocked);

						string wooohooText = "CODE FOUND, GRANTS: ";
						if (tokens > 0)
						{
							wooohooText += Constants.PURPLE_TEXT + tokens.MegaFormat() + "[-] INFINITY TOKENS. ";
							GameController.Instance.UpdateInfinityTokens(tokens, 0d);
						}
						// The power pack is granted only if the player does not already own it;
						// granting it also removes ads and refreshes the store grid.
						if (packUnlocked && !DataController.Instance.CurrentGameState.PowerPackPurchased)
						{
							wooohooText += "FREE " + Constants.PURPLE_TEXT + "POWER PACK![-] (UNLOCKS NEW FEATURES LIKE AUTO LEVEL MODE, BUY ALL SKILLS AND MULTI HERO LEVELLING).";
							MenuController.Instance.PowerPackUnlock(false);
							GameController.Instance.RemoveAds();
							MenuController.Instance.ResetEligibleIAPItemsOnGrid();
						}
						
						NotificationController.Instance.SpawnGenericDialog ("WOOHOO!", wooohooText, "GREAT!", null, null, null, MenuController.Instance.MenuUI);
						
						// The consumed flag is saved without waiting for the result, after the
						// rewards are applied locally.
						codeResult["consumed"] = true;
						codeResult.SaveAsync();
					}
				});
			}
		}).ContinueWith(t => {
			// Runs after the lookup continuation whatever its outcome; a null codeResult means no
			// code was retrieved.
			Loom.QueueOnMainThread(() =>
            { 
				if (codeResult == null)
				{
                    NotificationController.Instance.SpawnGenericDialog ("CODE ERROR", "COULDN'T FIND CODE \"" + code + "\". PLEASE CHECK YOUR INTERNET CONNECTION.", "OK", null, null, null, MenuController.Instance.MenuUI);
				}
	        });
        });
    }

    //check for cloud save before downloading!
    //if found:
    //check for local game save-> local existing one or downloaded from a past cloud save
    //if neither exist just download save, if so: ask user to choose
    public IEnumerator LoadCloudSave(bool tryToSaveGameAfterDownload)
    {
        // Starts the cloud load and ends on its first step, since the rest runs in Parse
        // callbacks. With tryToSaveGameAfterDownload set, it is the first half of a save: errors
        // stay silent and the download is followed by a compare-and-upload.
        if (ParseUser.CurrentUser == null)
        {
            Debug.LogWarning("no parse user known");
            MenuController.Instance.SetCloudState(CloudState.DEFAULT);
            yield break;
        }

		Debug.Log("getting user " + ParseUser.CurrentUser.Username);
		// The user is fetched again so the save-file property matches the server, not the copy
		// cached at login.
		ParseUser.CurrentUser.FetchAsync ().ContinueWith(t =>
		{
            if (t.IsFaulted || t.IsCanceled)
            {
                Debug.LogWarning("couldn't get updated parse user from cloud");
                // A failed fetch shows a dialog only for a load the player asked for; background
                // saves fail silently.
                if (!tryToSaveGameAfterDownload)
                {
                    Loom.QueueOnMainThread(() =>
                    {
                        NotificationController.Instance.SpawnGenericDialog("LOAD GAME ERROR", "COULDN'T CONNECT TO SERVER, PLEASE CHECK YOUR INTERNET CONNECTION.", "OK", null, null, null, MenuController.Instance.MenuUI);
                        MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
                    });
                }
                return;
            }
            else
            {
                Loom.QueueOnMainThread(() =>
                {
                    ParseFile file = null;
                    try
                    {
                        // Reading a property the user does not have throws, which is caught and
                        // treated the same as having no file.
                        file = ParseUser.CurrentUser.Get<ParseFile>(Constants.PARSE_SAVE_GAME_PROPERTY_NAME);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("user doesn't have a cloud save file, message: " + e.Message);
                        if (tryToSaveGameAfterDownload)
                        {
                            // The save itself starts once, below, as for a user with no file.
                            Debug.Log("couldn't get save game file, trying to save to cloud");
                        }
                    }
                    // With a file URL present the save is downloaded; otherwise the user has no
                    // cloud save yet.
                    if (file != null && !string.IsNullOrEmpty(file.Url.AbsoluteUri))
                    {
                        Debug.Log("cloud save game file: " + file.Url.AbsoluteUri);
                        StartCoroutine(DownloadCloudSave(tryToSaveGameAfterDownload, file.Url.AbsoluteUri));
                    }
                    else
                    {
                        MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
                        // No cloud file means nothing can hold more progress, but the compare step
                        // still runs and then uploads.
                        if (tryToSaveGameAfterDownload)
                        {
                            Debug.Log("no previous save game, trying to save to cloud");
                            StartCoroutine(CloudSaveIfCurrentGameHasMoreProgress());
                        }
                        else
                        {
                            //no save game detected, enable cloud saves automatically here
                            Debug.Log("no previous save game, enabling creation of new cloud saves");
                            // After a login with no cloud save, later saves are allowed to create
                            // one.
                            DataController.Instance.EnableCloudSaves = true;
                        }
                    }
                    return;
                });
            }
        });
    }

    /// <summary>
    /// Downloads the save file over WWW and deserializes it; on any failure the menu simply returns
    /// to LOGGED_IN.
    /// </summary>
    private IEnumerator DownloadCloudSave(bool tryToSaveGameAfterDownload, string saveGameURI)
    {
        Debug.Log("download cloud save!");
        WWW saveGameRequest = new WWW(saveGameURI);
        yield return saveGameRequest;
        Debug.Log("downloaded");
        
        if (saveGameRequest.error != null)
        {
            NotificationController.Instance.SpawnGenericDialog("CLOUD SYNC ERROR", "ERROR IN DOWNLOADING SAVE GAME FILE:\n" + saveGameRequest.error
                    + "\nPLEASE LET THE DEVELOPER KNOW!", "OK", null, null, null, MenuController.Instance.MenuUI);
            MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
        }
        else if (saveGameRequest.bytes.Length <= 0)
        {
            Debug.LogWarning("got 0 byte length save game file");
            MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
        }
        else
        {
            // Deserialization can yield null, which is handled like an empty download.
            GameState cloudState = Serializer.Load(saveGameRequest.bytes);
            if (cloudState != null)
            {
                Debug.Log("cloud state save:" + cloudState.CloudSaveTime.ToString("g"));
                // The cloud copy is stored locally under CLOUD_SAVE_GAME_FILENAME, which is the
                // file CloudSaveIfCurrentGameHasMoreProgress reads next.
                Serializer.Save(Constants.CLOUD_SAVE_GAME_FILENAME, cloudState);

                // A power pack bought on another device is unlocked here even if the game state
                // itself is not replaced.
                if (cloudState.PowerPackPurchased && !DataController.Instance.CurrentGameState.PowerPackPurchased)
                {
                    Debug.Log("unlocking power pack from cloud save progress");
                    MenuController.Instance.PowerPackUnlock(false);
                }

                // When saving, the just-stored copy is compared with the current game; when
                // loading, the game is reset from it.
                if (tryToSaveGameAfterDownload)
                {
                    Debug.Log("got cloud game save and saved to cloud save file");
                    StartCoroutine(CloudSaveIfCurrentGameHasMoreProgress());
                }
                else
                {
                    //load game state but don't save - as we just downloaded it
                    StartCoroutine(DataController.Instance.ResetGameWithCloudSave());
                }
            }
            else
            {
                MenuController.Instance.SetCloudState(CloudState.LOGGED_IN);
            }
        }
    }
	

	/// <summary>
	/// A save is a fresh download followed by the comparison, so a copy with more progress from
	/// another device is never overwritten.
	/// </summary>
	public void SaveGameToCloud()
	{
		Debug.Log (">> trying cloud save");
		StartCoroutine (LoadCloudSave (true));
    }

    //set cloud save game file
    //then upload it to cloud save game server as bytes
    public IEnumerator CloudSaveIfCurrentGameHasMoreProgress()
    {
        // Decides whether the current game may replace the cloud save, using the local copy
        // written by DownloadCloudSave.
        if (ParseUser.CurrentUser == null)
        {
            Debug.LogWarning("no known parse user");
            yield break;
        }

        // The half-second wait comes before reading the local copy of the cloud save.
        yield return new WaitForSeconds(0.5f);
        //load cloud file
        try
        {
            GameState cloudState = Serializer.Load(Constants.CLOUD_SAVE_GAME_FILENAME);
            if (cloudState == null)
            {
                Debug.Log("no existing cloud save");
            }
            else
            {
                //do comparison of existing save vs cloud state
                if (Util.GameStateHasMoreProgressThanCurrent(cloudState))
                {
                    // The upload is refused, but the current game takes the cloud copy's
                    // CloudSaveTime so the menu shows when the cloud was last saved.
                    Debug.Log("cloud save has more progress than current won't allow overwrite");
                    DataController.Instance.CurrentGameState.CloudSaveTime = cloudState.CloudSaveTime;
                    MenuController.Instance.UpdateCloudSaveText();
                    yield break;
                }
                
                Debug.Log("cloud save has less progress than current, allowing overwrite");
            }
        }
        catch(Exception e)
        {
            // A failed comparison is only logged and falls through to the overwrite.
            Debug.LogWarning("error in comparing cloud save vs current:" + e.Message);
        }

        // Reached when there is no cloud copy, when it has less progress, or when the comparison
        // threw.
        StartCoroutine(OverwriteCloudSave());
    }

    /// <summary>
    /// Serializes the current game, uploads it as a Parse file, then links that file to the user;
    /// the live state's CloudSaveTime changes only after the user record saves.
    /// </summary>
    private IEnumerator OverwriteCloudSave()
    {
        yield return new WaitForSeconds(0.5f);

        //set save time to Now, but remember it's last value
        DateTime lastGoodSave = DataController.Instance.CurrentGameState.CloudSaveTime;
        // The written copy is stamped with the upload time, and the previous value is restored in
        // memory straight after, so a failed upload leaves the shown save time unchanged.
        DataController.Instance.CurrentGameState.CloudSaveTime = DateTime.Now;

        Serializer.Save(Constants.CLOUD_SAVE_GAME_FILENAME, DataController.Instance.CurrentGameState);
        DataController.Instance.CurrentGameState.CloudSaveTime = lastGoodSave;

        yield return new WaitForSeconds(0.5f);

        bool tryToSaveGameToCloud = false;
        // The serialized save is read back from PlayerPrefs under the same key used as the file
        // name in Serializer.Save; an empty value skips the upload.
        string saveGameFile = PlayerPrefs.GetString(Constants.CLOUD_SAVE_GAME_FILENAME, string.Empty);
        if (!string.IsNullOrEmpty(saveGameFile))
        {
            tryToSaveGameToCloud = true;
        }

        if (tryToSaveGameToCloud)
        {
            Debug.Log("cloud save game file created, trying to save to parse");
            try
            {
                // The saved string is uploaded as its UTF-8 bytes.
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(saveGameFile));
                ParseFile file = new ParseFile(Constants.CLOUD_SAVE_GAME_FILENAME, stream);
                file.SaveAsync().ContinueWith(saveFileTask =>
                {
                    if (saveFileTask.IsCanceled)
                    {
                        // handle cancellation here
                    }
                    else if (saveFileTask.IsFaulted)
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            Exception e = saveFileTask.Exception.InnerExceptions[0];
                            Debug.LogWarning("Parse exception saving file : " + e.Message);
                            Flurry.LogEvent("EX_PARSE_FILE_SAVE", new Dictionary<string, string>() { { "Exception", e.Message } });
                        });
                    }
                    else
                    {
                        // The uploaded file is attached to the user record, which is what
                        // LoadCloudSave reads on other devices.
                        ParseUser.CurrentUser[Constants.PARSE_SAVE_GAME_PROPERTY_NAME] = file;
                        ParseUser.CurrentUser.SaveAsync().ContinueWith(saveUserTask =>
                        {
                            if (saveUserTask.IsCanceled)
                            {
                            }
                            else if (saveUserTask.IsFaulted)
                            {
                                Loom.QueueOnMainThread(() =>
                                {
                                    Exception e = saveUserTask.Exception.InnerExceptions[0];
                                    Debug.LogWarning("Parse exception saving file : " + e.Message);
                                    Flurry.LogEvent("EX_PARSE_USER_SAVE", new Dictionary<string, string>() { { "Exception", e.Message } });
                                });
                            }
                            else
                            {
                                Loom.QueueOnMainThread(() =>
                                {
                                    // Only here, after both the file and the user saved, does the
                                    // live state take the new cloud save time.
                                    DataController.Instance.CurrentGameState.CloudSaveTime = DateTime.Now;
                                    MenuController.Instance.UpdateCloudSaveText();
                                    Debug.Log("parse user saved with new save game file");
                                });
                            }
                        });
                    }
                });
            }
            catch(Exception e)
            {
                Debug.Log("Exception in creating Parse file: " + e.Message);
            }
        }
		// Runs as soon as the upload has been started, whatever its outcome, so automatic cloud
		// saves are switched on from here.
		DataController.Instance.EnableCloudSaves = true;
    }
}
