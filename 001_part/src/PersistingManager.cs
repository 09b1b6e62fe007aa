using UnityEngine;

/// <summary>
/// Carries level results across scene loads in memory, unsaved: the level last played, the scene
/// loaded before the current one, and what the finished level changed; the map clears the flags
/// once shown.
/// </summary>
public static class PersistingManager
{
	public static bool newHighestLevel;
	public static bool newStarScore;
	public static bool newLargeSpirit;

	static int currentLevel = -1;
	static int currentScene = -1;
	static int previousScene = -1;
	static LoadWatcher loadWatcher;

	/// <summary>
	/// Number (build index) of the level last played, set by its ScoreManager when it loads; below
	/// 1 when none has been played yet.
	/// </summary>
	public static int CurrentLevel
	{
		get
		{
			WatchLoads();
			return currentLevel;
		}
		set
		{
			WatchLoads();
			currentLevel = value;
		}
	}

	/// <summary>
	/// Build index of the scene loaded before the current one: the level just left on the map, the
	/// same level after a reload, -1 at the first scene.
	/// </summary>
	public static int PreviousLevel
	{
		get
		{
			WatchLoads();
			return previousScene;
		}
	}

	static void WatchLoads()
	{
		if (!loadWatcher)
			loadWatcher = new GameObject("Persisting Manager").AddComponent<LoadWatcher>();
	}

	/// <summary>
	/// Kept across loads to see each of them.
	/// </summary>
	class LoadWatcher : MonoBehaviour
	{
		/// <summary>
		/// Made during a load, the watcher may still get that load's message, which is not a new
		/// one.
		/// </summary>
		bool fresh = true;

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			currentScene = Application.loadedLevel;
			previousScene = -1;
		}

		void Update()
		{
			fresh = false;
		}

		void OnLevelWasLoaded()
		{
			if (fresh)
			{
				fresh = false;
				return;
			}
			previousScene = currentScene;
			currentScene = Application.loadedLevel;
		}
	}
}
