using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the game from its start, as the host does, with typed lines as the player's taps.
static class Play
{
	static StringWriter output;

	// A first run on a new install: the game starts, then the lines run; what was printed is returned.
	public static string Start (params string[] lines)
	{
		// Rerunning the static initializers puts Constant and BackStack back to their launch
		// values, so one test's state never leaks into the next.
		typeof (Constant).TypeInitializer.Invoke (null, null);
		typeof (BackStack).TypeInitializer.Invoke (null, null);
		// Purchases fail unless a test sets paid after this call.
		GSSInAppPurchases.paid = false;
		Engine.Out = output = new StringWriter ();
		Game.Start ();
		Then (lines);
		return output.ToString ();
	}

	// More lines in the same run; only what they print is returned. No script may have thrown.
	public static string Then (params string[] lines)
	{
		// Output length before these lines, so only their own output is returned.
		int from = output.ToString ().Length;
		foreach (string line in lines)
			Game.Do (line);
		// A script exception in any line fails the test here, not at a later assertion.
		Assert.Empty (Engine.Errors);
		return output.ToString ().Substring (from);
	}

	// The truck selection, the episodes and a level's gameplay with the objective closed.
	public static string[] ToLevel (int level)
	{
		// Ten levels per episode: level 13 gives (12 / 10) + 1 = episode 2.
		return new[] { "MainMenu ShowLevelSelection", "MainMenu OnEpisode" + ((level - 1) / 10 + 1) + "Click",
			"Level" + level + " OnPlayPressed", "wait 4", "GamePlayHud CloseObjectiveDialog" };
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	public static bool Shown (string name)
	{
		// GameObject.Find returns only active objects, so a hidden object counts as not shown.
		return Find (name);
	}

	public static T Get<T> (string name)
	{
		return Find (name).GetComponent<T> ();
	}

	public static string Text (string name)
	{
		return Get<Text> (name).text;
	}

	public static bool Interactable (string name)
	{
		return Get<Button> (name).interactable;
	}

	public static int Pref (string key)
	{
		// A missing key reads as 0, so "never set" and "set to 0" look the same.
		return PlayerPrefs.GetInt (key);
	}
}
