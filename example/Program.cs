using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads Menu with the screen trace on, runs a frame, then plays one command a line from
/// standard input (frames, tap, click, hold, touch, hit, event, place, show) until it ends or the game quits.
/// </summary>
public static class Program {
	public static void Main () {
		Scenes.Register ();
		Engine.screen = Console.Out;
		Engine.Load ("Menu");
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Command (line);
	}

	public static void Command (string line) {
		string[] w = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w [0].StartsWith ("#")) return;
		try {
			switch (w [0]) {
			case "frames":
				Frames (int.Parse (w [1]));
				break;
			case "tap":
				Press (new Vector3 (Number (w [1]), Number (w [2]), 0), 0, false);
				break;
			case "click":
				GUITexture t = Find (w [1]).GetComponent<GUITexture> ();
				Button b = Find (w [1]).GetComponent<Button> ();
				if (t != null) {
					Press (t.GetScreenRect ().center, 0, false);
				} else if (b.interactable) {
					b.onClick.Invoke ();
					Frames (1);
				} else {
					Console.WriteLine (w [1] + " is not interactable");
				}
				break;
			case "hold":
			case "touch":
				Press (Find (w [1]).GetComponent<GUITexture> ().GetScreenRect ().center, int.Parse (w [2]), w [0] == "touch");
				break;
			case "hit":
				Collider2D a = Find (w [1]).GetComponent<Collider2D> (), c = Find (w [2]).GetComponent<Collider2D> ();
				if (a == null || c == null || !a.enabled || !c.enabled) throw new ArgumentException ("no enabled collider");
				a.gameObject.SendMessage ("OnTriggerEnter2D", c);
				c.gameObject.SendMessage ("OnTriggerEnter2D", a);
				break;
			case "event":
				Find (w [1]).SendMessage (w [2]);
				break;
			case "place":
				Transform p = Find (w [1]).transform;
				p.position = new Vector3 (Number (w [2]), Number (w [3]), p.position.z);
				if (w.Length > 4) p.eulerAngles = new Vector3 (0, 0, Number (w [4]));
				break;
			case "show":
				Console.WriteLine (Show (Find (w [1])));
				break;
			default:
				throw new ArgumentException ("unknown command");
			}
		} catch (Exception e) {
			Console.WriteLine ("? " + line + ": " + e.Message);
		}
	}

	/// <summary>N frames; a frame that loads a level is followed by one more, in which the new scene starts.</summary>
	static void Frames (int n) {
		for (int i = 0; i < n; i++) if (Engine.Frame ()) Engine.Frame ();
	}

	/// <summary>The mouse (or a finger) presses the point for a frame, holds it n frames, and lets go in the next.</summary>
	static void Press (Vector3 point, int n, bool finger) {
		for (int i = -1; i <= n; i++) {
			if (finger) {
				Input.touches = new[] { new Touch { position = point, phase = i < 0 ? TouchPhase.Began : i < n ? TouchPhase.Stationary : TouchPhase.Ended } };
			} else {
				Input.mousePosition = point;
				Input.mouseDown = i < 0;
				Input.mouseUp = i == n;
			}
			Frames (1);
		}
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static GameObject Find (string name) {
		GameObject go = GameObject.Find (name);
		if (go == null) throw new ArgumentException ("no object " + name);
		return go;
	}

	static string Value (object v) { return Convert.ToString (v is float ? Math.Round ((float)v, 3) : v, CultureInfo.InvariantCulture); }

	static string Show (GameObject go) {
		Transform t = go.transform;
		string s = go.name + " at " + Value (t.position.x) + " " + Value (t.position.y) + " angle " + Value (t.eulerAngles.z)
			+ " scale " + Value (t.localScale.x) + " " + Value (t.localScale.y) + " active " + go.activeSelf;
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour> ())
			s += " | " + m.GetType ().Name + string.Concat (m.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Where (f => f.FieldType.IsPrimitive || f.FieldType == typeof(string)).Select (f => " " + f.Name + "=" + Value (f.GetValue (m))));
		return s;
	}
}
