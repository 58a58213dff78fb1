using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts with empty PlayerPrefs, plays the example's commands and fails on any script exception.</summary>
public abstract class Game : IDisposable {
	static Game () { Scenes.Register (); }

	protected Game () {
		PlayerPrefs.DeleteAll ();
		Engine.errors = 0;
		Engine.quit = false;
	}

	public void Dispose () { Assert.Equal (0, Engine.errors); }

	protected static void Run (params string[] commands) {
		foreach (string c in commands) Program.Command (c);
	}

	protected static void Load (string level) {
		Engine.Load (level);
		Run ("frames 1");
	}

	/// <summary>What the screen trace shows while the commands run (sounds, ads, quitting have no other trace).</summary>
	protected static string Watch (params string[] commands) {
		var screen = new StringWriter ();
		Engine.screen = screen;
		Run (commands);
		Engine.screen = null;
		return screen.ToString ();
	}

	protected static Transform At (string name) { return GameObject.Find (name).transform; }

	protected static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
}
