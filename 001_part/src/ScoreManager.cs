using UnityEngine;

/// <summary>
/// On the main camera of a level: times the run, counts the spirits the hero collects and, when
/// the hero reaches the exit, decides the stars, saves the results, hands them to the map and
/// reports them.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// A run finished in this many seconds or less earns the time star.
	/// </summary>
	public float timeForStar = 60;
	/// <summary>
	/// Collecting at least this many spirits earns the spirit star.
	/// </summary>
	public int spiritsForStar = 10;

	float currentTime;
	int spirits;
	bool largeSpiritFound;
	bool newBestTime;
	bool finished;

	/// <summary>
	/// Game time, so it slows in bullet time and stops while paused; frozen once the level is
	/// finished.
	/// </summary>
	public float CurrentTime
	{
		get { return currentTime; }
	}

	/// <summary>
	/// Set at the exit: no earlier time, or a faster one.
	/// </summary>
	public bool NewBestTime
	{
		get { return newBestTime; }
	}

	public bool IsLargeSpiritFound
	{
		get { return largeSpiritFound; }
	}

	public bool SufficientTime
	{
		get { return currentTime <= timeForStar; }
	}

	public bool SufficientSpirits
	{
		get { return spirits >= spiritsForStar; }
	}

	void Awake()
	{
		PersistingManager.CurrentLevel = Application.loadedLevel;
	}

	void Update()
	{
		if (!finished)
			currentTime += Time.deltaTime;
	}

	public void ResetTime()
	{
		currentTime = 0;
	}

	public void SpiritCollected()
	{
		spirits++;
	}

	public void LargeSpiritCollected()
	{
		largeSpiritFound = true;
	}

	/// <summary>
	/// Called by the Exit; only the first call counts.
	/// </summary>
	public void FinishLevel()
	{
		if (finished)
			return;
		finished = true;

		int level = Application.loadedLevel;
		string sceneName = Application.loadedLevelName;
		bool firstPass = DataManager.GetLevelStars(sceneName) < 1;

		float bestTime = DataManager.GetBestTime(level);
		newBestTime = bestTime < 0 || currentTime < bestTime;
		if (newBestTime)
			DataManager.SetBestTime(level, currentTime);

		bool newHighestLevel = level > DataManager.GetHighestPassedLevel();
		if (newHighestLevel)
		{
			DataManager.SetHighestLevel(level);
			PersistingManager.newHighestLevel = true;
			AnalyticsEvents.NewHighestLevelPassed(level);
		}

		SaveStars(sceneName, newHighestLevel);

		if (largeSpiritFound && !DataManager.GetLargeSpiritFound(sceneName))
		{
			DataManager.SetLargeSpiritFound(sceneName);
			PersistingManager.newLargeSpirit = true;
		}

		AnalyticsEvents.LevelPassed(level.ToString());
		if (firstPass)
			AnalyticsEvents.LevelPassedForFirstTime(level.ToString(), currentTime);

		// Leaderboards take the time in hundredths of a second, under the scene name.
		long score = (long)Mathf.Round(currentTime * 100);
		LeaderboardGateway.ReportScore(sceneName, score, (bool success) => {
			print("Score report for " + sceneName + (success ? " succeeded" : " failed"));
		});
	}

	/// <summary>
	/// One star for passing, one for the time and one for the spirits; the best count is kept.
	/// </summary>
	void SaveStars(string sceneName, bool newHighestLevel)
	{
		int stars = 1 + (SufficientTime ? 1 : 0) + (SufficientSpirits ? 1 : 0);
		if (stars <= DataManager.GetLevelStars(sceneName))
			return;

		DataManager.SetLevelStars(sceneName, stars);
		// An unlock on the map animates the passed level's stars anyway, and would leave this flag
		// unread.
		if (!newHighestLevel)
			PersistingManager.newStarScore = true;
	}
}
