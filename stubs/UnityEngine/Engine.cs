// Stand-in for the Unity engine (Unity 4 API): the player loop, scenes, assets, time, input and the screen trace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The stand-in's own class, not Unity's: the player loop, the host's scene builders and assets,
	/// and the screen (one line for each change a player would see; null leaves it off).
	/// </summary>
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<string> layers = new List<string> { "Default" };
		public static TextWriter screen;
		public static bool quit;
		public static int errors;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		internal static List<KeyValuePair<GameObject, int>> destroys = new List<KeyValuePair<GameObject, int>> ();
		internal static string pending;
		internal static int frame;
		/// <summary>Work a stand-in does in the background (an ad's download); it finishes at the start of the next frame.</summary>
		public static List<Action> background = new List<Action> ();
		static List<Routine> routines = new List<Routine> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public int wake;
		}

		public static void Show (string line) {
			if (screen != null) screen.WriteLine (line);
		}

		/// <summary>Runs an action as Unity runs script code: an exception is logged and counted, and the frame goes on.</summary>
		internal static void Safe (string what, Action action) {
			try {
				action ();
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				errors++;
				Console.Error.WriteLine (what + ": " + e.GetType ().Name + ": " + e.Message);
			}
		}

		/// <summary>Registers an asset under its Resources path; a prefab leaves the scene.</summary>
		public static void Asset (string path, Object asset) {
			assets [path] = asset;
			if (asset is GameObject) Remove ((GameObject)asset, false);
		}

		internal static int Frames (float seconds) { return (int)Math.Ceiling (seconds / Time.deltaTime - 1e-4); }

		internal static void Call (MonoBehaviour b, string method, object arg) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) Safe (b.GetType ().Name + "." + method, () => {
				var r = m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (r != null) b.StartCoroutine (r);
			});
		}

		/// <summary>Runs a coroutine to its next yield: WaitForSeconds wakes it after that time, anything else next frame.</summary>
		internal static void Step (Routine r) {
			routines.Remove (r);
			Safe ("coroutine", () => {
				if (!r.it.MoveNext ()) return;
				var w = r.it.Current as WaitForSeconds;
				r.wake = frame + (w == null ? 1 : Math.Max (1, Frames (w.seconds)));
				routines.Add (r);
			});
		}

		static List<MonoBehaviour> Scripts () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		}

		static void Phase (string method) {
			foreach (MonoBehaviour b in Scripts ()) if (b.started) Call (b, method, null);
		}

		/// <summary>One frame of 0.02 s; true when it loaded a level.</summary>
		public static bool Frame () {
			frame++;
			foreach (Action done in background.ToList ()) {
				background.Remove (done);
				Safe ("background", done);
			}
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts ().Where (b => !b.started).ToList ()).Count > 0)
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call (b, "Start", null);
				}
			Phase ("FixedUpdate");
			Phase ("Update");
			foreach (Routine r in routines.Where (r => r.wake <= frame).ToList ()) {
				if (r.owner) Step (r); else routines.Remove (r);
			}
			Phase ("OnGUI");
			foreach (var d in destroys.Where (d => d.Value <= frame).ToList ()) {
				destroys.Remove (d);
				if (!d.Key) continue;
				Show ("destroyed " + d.Key.name);
				d.Key.transform.parent = null;
				Remove (d.Key, true);
			}
			Input.mouseDown = Input.mouseUp = false;
			Input.touches = new Touch[0];
			string level = pending;
			pending = null;
			return level != null && Load (level);
		}

		/// <summary>Destroys every scene object but the kept ones and runs the level's builder; an unknown name changes nothing.</summary>
		public static bool Load (string level) {
			Action build;
			if (!scenes.TryGetValue (level, out build)) {
				Debug.Log ("no level " + level);
				return false;
			}
			TextWriter s = screen;
			screen = null;
			foreach (GameObject o in objects.Where (o => !o.kept).ToList ()) Remove (o, true);
			Application.loadedLevelName = level;
			build ();
			screen = s;
			Show ("level loaded " + level);
			return true;
		}

		static void Remove (GameObject o, bool destroy) {
			objects.Remove (o);
			o.destroyed = destroy;
			foreach (Transform c in o.transform.children) Remove (c.gameObject, destroy);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pending = name; }

		public static void Quit () {
			Engine.quit = true;
			Engine.Show ("quit");
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Set by the host; presses, releases and touches last one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		static object Get (string key) {
			object v;
			return key != null && prefs.TryGetValue (key, out v) ? v : null;
		}

		static void Set (string key, object value) {
			if (!value.Equals (Get (key))) Engine.Show ("PlayerPrefs." + key + " = " + value);
			prefs [key] = value;
		}

		public static int GetInt (string key) { return Get (key) as int? ?? 0; }
		public static string GetString (string key) { return Get (key) as string ?? ""; }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Resources {
		public static Object Load (string path) {
			Object asset;
			return Engine.assets.TryGetValue (path, out asset) ? asset : null;
		}

		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Show ("log " + message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AudioClip : Object { }

	public class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			if (clip) Engine.Show ("sound " + clip.name);
		}
	}

	public static class GUI {
		/// <summary>True when a click (mouse up) falls in the rectangle; GUI y runs from the top.</summary>
		public static bool Button (Rect position, string text) {
			return Input.mouseUp && position.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
}
