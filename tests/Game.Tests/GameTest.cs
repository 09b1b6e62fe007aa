using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One engine world per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the game's tests: a fresh engine world with the example's scenes registered and its own
/// PlayerPrefs file; after each test no game code may have logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		// The level results the game carries in memory start empty, as in a new process.
		PersistingManager.CurrentLevel = -1;
		PersistingManager.newHighestLevel = PersistingManager.newStarScore = PersistingManager.newLargeSpirit = false;
		Host.Reset();
		Host.PlayerPrefsPath = prefsPath;
		Scenes.Register();
	}

	/// <summary>Runs frames (with the host's animation events) for the given real time.</summary>
	protected static void Run(float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
			Scenes.Frame();
	}

	/// <summary>Presses the left mouse button over a world point for one frame, then releases it.</summary>
	protected static void ClickAt(Vector3 world)
	{
		Host.SetMousePosition(Camera.main.WorldToScreenPoint(world));
		Host.SetMouseButton(0, true);
		Scenes.Frame();
		Host.SetMouseButton(0, false);
	}

	/// <summary>Saved values as a new start of the game reads them.</summary>
	protected void ReloadPrefs()
	{
		PlayerPrefs.Save();
		Host.PlayerPrefsPath = prefsPath;
	}

	public void Dispose()
	{
		string[] errors = Host.Log.Where(l => l.StartsWith("Error:")).ToArray();
		Host.Reset();
		File.Delete(prefsPath);
		Assert.Empty(errors);
	}
}
