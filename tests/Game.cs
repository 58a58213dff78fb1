using System;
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

	protected static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
}
