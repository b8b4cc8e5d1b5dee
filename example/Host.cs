/*
 * Runs the game without an engine: Main loads the level-selection scene, then reads console lines
 * until input ends and hands each one to Run. Run turns a command word into what a script would
 * receive (a key, a click, a message or a collision) and usually advances one frame. Load clears
 * every object and has Scenes build the scene for a build index or name. Frame advances the engine
 * by a fixed 0.02 seconds and then performs any level load a script asked for during it. Input
 * flags, prefs, platform and the loaded level sit in static engine state that the tests share by
 * calling Run, Load and Frame directly.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game scripts: builds the asked scene, runs the frame loop and turns
/// typed lines into what Unity would deliver: clicks, keys, button presses, collisions and triggers.
/// </summary>
public static class Host
{
	/// <summary>
	/// Real seconds per frame. Engine.Frame scales this by Time.timeScale, so while time is frozen
	/// deltaTime is 0 but realtimeSinceStartup still advances.
	/// </summary>
	public const float FrameSeconds = 0.02f;
	// The build list, by index; index 1 holds no scene of this project.
	static readonly string[] build = { "MainMenu", "", "LevelSelection", "GamePlay0.1", "GamePlay0.2", "GamePlay0.3", "GamePlay0.4", "GamePlay0.5" };

	static void Main ()
	{
		Load ("LevelSelection");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Load (object level)
	{
		// An int is taken as the build index itself, and a name is looked up in build, e.g.
		// "GamePlay0.2" gives 4.
		int index = level is int i ? i : Array.IndexOf (build, level);
		// This is set before the scene is built, so Awake calls that AddComponent makes during
		// building already see the new index.
		Application.loadedLevel = index;
		// The old scene's objects are dropped first, so none of its scripts get Start or Update
		// again.
		Engine.Clear ();
		// Every index from 3 up builds the same gameplay scene, and the LevelNo pref decides which
		// level is played. Index 0 builds no objects.
		if (index == 2)
			Scenes.LevelSelection ();
		else if (index >= 3)
			Scenes.GamePlay ();
		Console.WriteLine ("loaded " + build [index] + (index == 0 ? " (no script in this project)" : ""));
	}

	// One frame; a level asked for in it is loaded at its end.
	public static void Frame ()
	{
		Engine.Frame (FrameSeconds);
		// The request is cleared before loading, so a load that a script asks for while the new
		// scene is being built waits until the end of the next frame.
		var level = Application.levelToLoad;
		Application.levelToLoad = null;
		if (level != null)
			Load (level);
	}

	/// <summary>
	/// Returns the first object with exactly this name, in creation order. A missing name throws
	/// ArgumentException, which Run catches and prints.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.Find (g => g.name == name) ?? throw new ArgumentException ("no object " + name);

	/// <summary>
	/// Invariant culture makes "0.35" parse the same under any system locale.
	/// </summary>
	static float F (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	public static void Run (string line)
	{
		// Runs of spaces count as one separator, and a blank line leaves no words and reaches case
		// null.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.FirstOrDefault ()) {
			case null:
				break;
			case "wait":
				// Seconds become a whole number of frames, e.g. "wait 1" gives 1 / 0.02 = 50
				// frames, and a time under 0.01 gives none.
				for (int n = (int)Math.Round (F (w [1]) / FrameSeconds); n > 0; n--)
					Frame ();
				break;
			case "key":
				// The key counts as released for this one frame only, because Engine.Frame resets
				// it to None at the frame's end.
				Input.keyUp = Enum.Parse<KeyCode> (w [1]);
				Frame ();
				break;
			case "click":
				// The click lands at the object's world position. The stub raycast treats screen
				// and world coordinates as one, so it hits the first enabled box collider that
				// holds the point.
				Input.mousePosition = Find (w [1]).transform.position;
				Input.mouseButtonDown = true;
				Frame ();
				break;
			case "press":
				// Every script on the object gets the message. Words after the method name are
				// joined into one string argument, e.g. "press GameUI NetworkCallSuccess answer"
				// passes "answer", and with no extra words null is passed.
				Find (w [1]).SendMessage (w [2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null);
				Frame ();
				break;
			case "move":
				// Sets the pose directly without running a frame. The optional fifth number is a
				// yaw in degrees.
				var t = Find (w [1]).transform;
				t.position = new Vector3 (F (w [2]), F (w [3]), F (w [4]));
				if (w.Length > 5)
					t.eulerAngles = new Vector3 (0, F (w [5]), 0);
				break;
			case "collide":
				GameObject a = Find (w [1]), b = Find (w [2]);
				// Each side is told about the other, with the contact point placed at the other
				// object's position.
				a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b, contacts = new[] { new ContactPoint { point = b.transform.position } } });
				b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a, contacts = new[] { new ContactPoint { point = a.transform.position } } });
				Frame ();
				break;
			case "enter":
			case "exit":
				string message = w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				GameObject c = Find (w [1]), d = Find (w [2]);
				// Passes the other side's first Collider, or null if it has none.
				c.SendMessage (message, d.GetComponent<Collider> ());
				d.SendMessage (message, c.GetComponent<Collider> ());
				Frame ();
				break;
			case "pref":
				PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				break;
			case "android":
				Application.platform = RuntimePlatform.Android;
				break;
			case "show":
				var g = Find (w [1]);
				Console.WriteLine ($"{g.name} active={g.activeInHierarchy} position={g.transform.position} rotation={g.transform.eulerAngles} scale={g.transform.localScale}");
				// Skips the Transform, which the GameObject constructor always adds as the first
				// component.
				foreach (var e in g.allComponents.Skip (1))
					Console.WriteLine ("  " + e.GetType ().Name + (e is Behaviour on ? " enabled=" + on.enabled : "") + (e is Text text ? " text=" + text.text : "")
						+ (e is Image image ? " fill=" + image.fillAmount : "") + (e is Animation anim ? " playing=" + anim.isPlaying : "") + (e is Rigidbody body ? " kinematic=" + body.isKinematic : ""));
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.saved)
					Console.WriteLine (p.Key + "=" + p.Value);
				Console.WriteLine ("loaded level " + Application.loadedLevel + " " + build [Application.loadedLevel]);
				break;
			default:
				Console.WriteLine ("unknown command " + w [0]);
				break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			// Only input mistakes are printed here. Exceptions thrown inside script callbacks are
			// logged by Engine.Call, and exceptions of other types propagate to the caller.
			Console.WriteLine (e.Message);
		}
	}
}
