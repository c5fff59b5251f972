/*
 * Saves and loads the GameState. Save writes it as Json.NET JSON, encodes that as UTF-8 and then
 * Base64, and stores it as a PlayerPrefs string under the given key. Both Load methods try that
 * JSON format first and fall back to BinaryFormatter data, which VersionDeserializationBinder
 * limits to the save-game types. Load(byte[]) handles cloud-save bytes, and its first complete
 * failure in a run shows a single error dialog, remembered in a static flag. Every path logs the
 * failure and returns null instead of throwing.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

public class Serializer
{
    static bool spawnedSyncError = false;

    /// <summary>
    /// Tries LoadGameV2 under the same key first. Only when that gives null does it read the string
    /// again and treat its Base64 bytes as a BinaryFormatter stream. A missing or empty key, or any
    /// failure, returns null.
    /// </summary>
    public static GameState Load(string filename)
    {
        GameState ret = LoadGameV2(filename);

        if (ret != null)
        {
            return ret;
        }
        Debug.Log("couldn't load gamestate from new json serialization, trying old load");

        try
        {
            string strData = PlayerPrefs.GetString(filename, string.Empty);
            if (strData == string.Empty)
            {
                return null;
            }

            // The binder throws for any type outside the save-game list, so such data ends in the
            // catch below with null.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new VersionDeserializationBinder();

            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(strData));
            GameState data = bf.Deserialize(ms) as GameState;
            ms.Close();

            return data;
        }
        catch (Exception e)
        {
            Debug.LogWarning("SaveLoad.LoadFileFromPP(): Failed " + filename + " (Reason: " + e.ToString() + ")");
            return null;
        }
    }

    /// <summary>
    /// Expects UTF-8 text holding Base64 of the JSON, as Save writes it. If decoding throws or
    /// gives null, the same raw bytes are read as a BinaryFormatter stream instead.
    /// </summary>
    public static GameState Load(byte[] data)
    {
        try
        {
            var base64Text = Encoding.UTF8.GetString(data);
            var decodedBytes = Convert.FromBase64String(base64Text);

            GameState ret = GameStateFromDecodedBytes(decodedBytes);
            if (ret != null)
            {
                return ret;
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("json deserialization of cloud save failed, using old save game load, exception:" + ex.Message);
        }

        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new VersionDeserializationBinder();

            MemoryStream ms = new MemoryStream(data);
            GameState gameState = bf.Deserialize(ms) as GameState;
            ms.Close();

            return gameState;
        }
        catch (Exception oldex)
        {
            Debug.Log("Exception in deserializing byte[] game: " + oldex.Message);
            // The static flag keeps the dialog to the first failure in a run, and later failures
            // only log.
            if (!spawnedSyncError) {
              spawnedSyncError = true;
              NotificationController.Instance.SpawnGenericDialog(
                  "CLOUD SYNC ERROR",
                  "COULDN'T READ CLOUD SAVE GAME. PLEASE MAKE SURE YOU'VE UPDATED TO THE LATEST GAME VERSIONS.",
                  "OK", null, null, null, MenuController.Instance.MenuUI);
            }
        }

        return null;
    }

    /// <summary>
    /// Produces the string that LoadGameV2 reads back: JSON, then UTF-8 bytes, then Base64.
    /// </summary>
    public static void Save(string filename, GameState data)
    {
        var jsonizedGameState = JsonConvert.SerializeObject(data);

        var bytesToEncode = Encoding.UTF8.GetBytes(jsonizedGameState);
        var encodedBytesAsAString = Convert.ToBase64String(bytesToEncode);

        //cache it in Player Prefs
        PlayerPrefs.SetString(filename, encodedBytesAsAString);
    }

    /// <summary>
    /// Reads only the JSON format. A missing key, an empty string, bad Base64 or bad JSON all give
    /// null.
    /// </summary>
    public static GameState LoadGameV2(string path)
    {
        try
        {
            if (!PlayerPrefs.HasKey(path))
            {
                return null;
            }

            var gameStateAsString = PlayerPrefs.GetString(path, string.Empty);

            if (gameStateAsString == string.Empty)
            {
                return null;
            }

            var gameStateDecodedBytes = Convert.FromBase64String(gameStateAsString);
            return GameStateFromDecodedBytes(gameStateDecodedBytes);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Exception in LoadGameV2:" + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Turns UTF-8 JSON bytes into a GameState, and logs and returns null when Json.NET throws.
    /// </summary>
    public static GameState GameStateFromDecodedBytes(byte[] decodedBytes)
    {
        try
        {
            var jsonizedGameState = Encoding.UTF8.GetString(decodedBytes);

            if (jsonizedGameState != null)
            {
                return JsonConvert.DeserializeObject<GameState>(jsonizedGameState);
            }

            return null;
        }
        catch (Exception ex)
        {
            Debug.LogWarning("failed json savegame deserialization" + ex.Message);
        }
        return null;
    }
}

/// <summary>
/// Serialization binder for the old binary saves: it resolves each type and refuses anything that
/// isn't a save-game type.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    // A save game holds only these types, their lists and their arrays.
    static readonly Type[] saveGameTypes = { typeof(GameState), typeof(HeroDetails), typeof(SkillDetails), typeof(SkillType), typeof(GuardianDetails), typeof(PowerDetails), typeof(PowerType) };

    /// <summary>
    /// Resolves typeName against the running assembly first and then against the assembly recorded
    /// in the data. An empty assembly or type name returns null.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        {
            Type typeToDeserialize = null;

            string savedAssemblyName = assemblyName;
            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

            typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)) ?? Type.GetType(String.Format("{0}, {1}", typeName, savedAssemblyName));

            // Arrays and List<T> are judged by their element type, so HeroDetails[] and
            // List<HeroDetails> pass while List<HeroDetails>[] does not. An unresolved type gives
            // null, which also fails the check.
            Type elementType = typeToDeserialize == null ? null : typeToDeserialize.IsArray ? typeToDeserialize.GetElementType()
                : typeToDeserialize.IsGenericType && typeToDeserialize.GetGenericTypeDefinition() == typeof(List<>) ? typeToDeserialize.GetGenericArguments()[0] : typeToDeserialize;
            if (Array.IndexOf(saveGameTypes, elementType) < 0)
            {
                throw new SerializationException("not a save game type: " + typeName);
            }

            return typeToDeserialize;
        }

        return null;
    }
}
