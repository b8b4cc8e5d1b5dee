using System;
using System.IO;
using UnityEngine;
using Xunit;

// Tests share the engine's static state (prefs, time, the scene), so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh run of the game, and plays it through the example host.</summary>
public abstract class Game
{
	protected Game ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.levelToLoad = null;
		GamePlayUIController.isTime = false;
	}

	protected static void Run (params string[] lines)
	{
		foreach (var line in lines)
			Host.Run (line);
	}

	// What the lines print, as the ad stand-ins and OpenURL do.
	protected static string Output (params string[] lines)
	{
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Run (lines);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static GameObject Find (string name) => Host.Find (name);
	protected static T Get<T> (string name) where T : Component => Host.Find (name).GetComponent<T> ();
	protected static bool Active (string name) => Host.Find (name).activeInHierarchy;

	// The gameplay scene of a level chosen on the selection screen, after its first frame.
	protected static void StartLevel (int level, int bus = 0)
	{
		PlayerPrefs.SetInt ("LevelNo", level);
		PlayerPrefs.SetInt ("BusNo", bus);
		Host.Load (level + 2);
		Host.Frame ();
	}
}
