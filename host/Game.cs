/*
 * Runs the engine for a console or test driver. Start registers the four scenes so that their
 * order is their build index, loads index 0 and lets the first frames pass. Each later line goes
 * through Do, which picks a command by its first word and ends with one frame, except for waits,
 * which run their own frames. Objects are looked up by name among active objects only. Make, Fill,
 * Add and Hide are helpers for the scene builders.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does Unity's part: registers the scenes in build order, runs frames, and turns typed lines into taps,
// keys and collisions.
public static class Game
{
	public static void Start ()
	{
		// Clears scenes, objects, prefs and pending work first, so a second Start, as each test
		// makes, does not add to the scenes of the one before.
		Engine.Reset ();
		Engine.AddScene ("Splash", Scenes.Splash);
		Engine.AddScene (Constant.HomeScreen, Scenes.MainMenu);
		Engine.AddScene (Constant.LoadingScreen, Scenes.Loading);
		Engine.AddScene (Constant.GameplayScreen, Scenes.GamePlay);
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		// RunFor(0.1) runs two frames: t=0 and t=0.05 pass the test t < 0.0999, and t=0.1 does
		// not.
		Engine.RunFor (2 * Engine.FrameSeconds);
	}

	public static void Do (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line does nothing, not even a frame.
		if (words.Length == 0) return;
		if (words [0] == "wait" && words.Length == 2) {
			// Runs frames for the given seconds and returns, so no extra frame is added; "wait 2"
			// runs 40 frames of 0.05.
			Engine.RunFor (float.Parse (words [1]));
			return;
		}
		if (words [0] == "show") Show ();
		else if (words [0] == "key" && words.Length == 2) Engine.Press (Enum.Parse<KeyCode> (words [1]));
		else if (words [0] == "hit" && words.Length == 4) {
			// Both names are looked up, so each missing one is reported before the hit is dropped.
			GameObject a = Find (words [1]), b = Find (words [2]);
			if (a && b) Engine.Collide (a, b, float.Parse (words [3]));
		} else if (words.Length >= 2) {
			GameObject target = Find (words [0]);
			// A Button that is not interactable refuses the message, as a greyed-out button would.
			// Otherwise an optional third word goes along as a string argument.
			if (target && target.GetComponent<Button> () && !target.GetComponent<Button> ().interactable)
				Engine.Out.WriteLine (words [0] + " is not interactable");
			else if (target) target.SendMessage (words [1], words.Length > 2 ? words [2] : null);
		} else Engine.Out.WriteLine ("? " + line);
		// Every line that is not a wait ends here with exactly one frame, including unknown or
		// failed lines.
		Engine.Frame ();
	}

	static GameObject Find (string name)
	{
		GameObject g = GameObject.Find (name);
		if (!g) Engine.Out.WriteLine ("no active object " + name);
		return g;
	}

	static void Show ()
	{
		foreach (GameObject root in Engine.Roots.ToList ())
			Show (root, "");
	}

	static void Show (GameObject g, string indent)
	{
		// An inactive object is not printed, and neither is anything under it.
		if (!g.activeSelf) return;
		string line = indent + g.name;
		if (g.GetComponent<Text> ()) line += " \"" + g.GetComponent<Text> ().text + "\"";
		if (g.GetComponent<Image> ()) line += " fill " + g.GetComponent<Image> ().fillAmount.ToString ("0.00");
		if (g.GetComponent<Button> ()) line += g.GetComponent<Button> ().interactable ? " button" : " button (not interactable)";
		Engine.Out.WriteLine (line);
		for (int i = 0; i < g.transform.childCount; i++)
			Show (g.transform.GetChild (i).gameObject, indent + "  ");
	}

	// A new object in the scene being built, under parent where one is given.
	public static GameObject Make (string name, Component parent = null, bool active = true, string tag = null)
	{
		var g = new GameObject (name);
		if (parent) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		// Runs after the parent is set, so SetActive(false) deactivates an object that is already
		// placed in its hierarchy.
		g.SetActive (active);
		return g;
	}

	public static T Make<T> (string name, Component parent = null, bool active = true, string tag = null) where T : Component, new()
	{
		// The component is added after the active state is set, so it can be woken at once when
		// the object is active and no scene is being built.
		return Make (name, parent, active, tag).AddComponent<T> ();
	}

	// Gives each object field the scene leaves empty a default object named after the field, under the component.
	public static void Fill (Component c, params string[] skip)
	{
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			// Only public instance fields that are still null get filled, and names passed in skip
			// are left alone.
			if (f.GetValue (c) != null || skip.Contains (f.Name)) continue;
			if (f.FieldType == typeof (GameObject)) f.SetValue (c, Make (f.Name, c));
			else if (f.FieldType == typeof (Transform)) f.SetValue (c, Make (f.Name, c).transform);
			else if (f.FieldType.IsSubclassOf (typeof (Component))) f.SetValue (c, Make (f.Name, c).AddComponent (f.FieldType));
			else if (f.FieldType.IsSubclassOf (typeof (Object))) {
				// Any other engine object type is created through its parameterless constructor
				// and named after the field.
				var o = (Object)Activator.CreateInstance (f.FieldType);
				o.name = f.Name;
				f.SetValue (c, o);
			}
		}
	}

	public static void Add<T> (params GameObject[] objects) where T : Component, new()
	{
		foreach (GameObject g in objects)
			g.AddComponent<T> ();
	}

	public static void Hide (params GameObject[] objects)
	{
		foreach (GameObject g in objects)
			g.SetActive (false);
	}
}
