using UnityEngine;

/// <summary>
/// Carries level results across scene loads in memory, unsaved: the level last played, the one
/// played before, and what the finished level changed; the map clears the flags once shown.
/// </summary>
public static class PersistingManager
{
	public static bool newHighestLevel;
	public static bool newStarScore;
	public static bool newLargeSpirit;

	static int currentLevel = -1;
	static int previousLevel = -1;

	/// <summary>
	/// Number (build index) of the level last played; below 1 when none has been played yet.
	/// </summary>
	public static int CurrentLevel
	{
		get { return currentLevel; }
		set { currentLevel = value; }
	}

	/// <summary>
	/// The level played before the current scene: inside a level the one before it (the same
	/// number after a reload), elsewhere the level last played.
	/// </summary>
	public static int PreviousLevel
	{
		get { return Application.loadedLevel == currentLevel ? previousLevel : currentLevel; }
	}

	/// <summary>
	/// Called by the level's ScoreManager when the level scene loads.
	/// </summary>
	public static void LevelLoaded(int level)
	{
		previousLevel = currentLevel;
		currentLevel = level;
	}
}
