// Shared set-up for the tests: a fresh world, data folder and stand-in state for each test, the scenes built
// by the host as the program builds them, frames run without waiting and input delivered as the host does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "tapgame-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Folder, "data"));
		Environment.SetEnvironmentVariable("CLOUD_STORE_PATH", Path.Combine(Folder, "cloud"));
		Unibiller.Reset();
		Driver.Reset();
		Scenes.Register();
	}

	/// Loads scene 0 as the program does, then runs the game for the given seconds.
	protected static void Start(float seconds = 1f)
	{
		Driver.LoadScene(0);
		Run(seconds);
	}

	/// Starts the game and closes the update notes and the boss intro dialog, as a new player does.
	protected static void StartAndSkipIntro()
	{
		Start();
		Do("click UI/Notifications/Info Overlay(Clone)/Close Button");
		while (Commands.Find("UI/Notifications/Dialog(Clone)/Button") != null)
		{
			Do("click UI/Notifications/Dialog(Clone)/Button");
			Run(0.5f);
		}
	}

	/// Closes the game and starts it again on the same data folder (a new process: billing's static listeners go).
	protected static void Restart(float seconds = 1f)
	{
		Unibiller.Reset();
		Driver.Reset();
		Scenes.Register();
		Start(seconds);
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 30); i++)
		{
			Driver.Frame(1f / 30f);
		}
	}

	/// Runs a typed command as the host does; an error line fails the test.
	protected static string Do(string command)
	{
		string output = Commands.Run(command);
		Assert.False(output.StartsWith("error"), command + ": " + output);
		return output;
	}

	protected static T Get<T>(string path) where T : Component
	{
		GameObject found = Commands.Find(path);
		Assert.True(found != null, "nothing at " + path);
		return found.GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	protected static GameState State
	{
		get { return DataController.Instance.CurrentGameState; }
	}

	public void Dispose()
	{
		Exception first = Driver.Errors.Count > 0 ? Driver.Errors[0] : null;
		Driver.Reset();
		try { Directory.Delete(Folder, true); } catch (IOException) { }
		Assert.True(first == null, "a script threw: " + first);
	}
}
