using UnityEngine;

/// <summary>
/// Saved progress in PlayerPrefs, written to disk at once: the highest passed level, stars and the
/// large spirit per scene name, the best time per level, karma, language and the promo flag.
/// </summary>
public static class DataManager
{
	// A level's number is its build index (Application.loadedLevel, the map is scene 0), so level N is map button N - 1.
	const string highestLevelKey = "Highest Passed Level";
	const string starsKey = "Stars ";
	const string largeSpiritKey = "Large Spirit ";
	const string bestTimeKey = "Best Time ";
	const string karmaKey = "Karma";
	const string languageKey = "Language";
	const string promoKey = "SBR Promo Activated";
	/// <summary>
	/// The same start value as KarmaManager's.
	/// </summary>
	const int startKarma = 100;

	/// <summary>
	/// -1 when no level has been passed.
	/// </summary>
	public static int GetHighestPassedLevel()
	{
		return PlayerPrefs.GetInt(highestLevelKey, -1);
	}

	public static void SetHighestLevel(int level)
	{
		PlayerPrefs.SetInt(highestLevelKey, level);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 0 for a level never passed; 1 for passing it, plus one each for the time and spirit stars.
	/// </summary>
	public static int GetLevelStars(string sceneName)
	{
		return PlayerPrefs.GetInt(starsKey + sceneName, 0);
	}

	public static void SetLevelStars(string sceneName, int stars)
	{
		PlayerPrefs.SetInt(starsKey + sceneName, stars);
		PlayerPrefs.Save();
	}

	public static bool GetLargeSpiritFound(string sceneName)
	{
		return PlayerPrefs.GetInt(largeSpiritKey + sceneName, 0) == 1;
	}

	public static void SetLargeSpiritFound(string sceneName)
	{
		PlayerPrefs.SetInt(largeSpiritKey + sceneName, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Seconds; negative when the level has no time yet.
	/// </summary>
	public static float GetBestTime(int level)
	{
		return PlayerPrefs.GetFloat(bestTimeKey + level, -1f);
	}

	public static void SetBestTime(int level, float time)
	{
		PlayerPrefs.SetFloat(bestTimeKey + level, time);
		PlayerPrefs.Save();
	}

	public static int GetKarma()
	{
		return PlayerPrefs.GetInt(karmaKey, startKarma);
	}

	public static void SetKarma(int karma)
	{
		PlayerPrefs.SetInt(karmaKey, karma);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Empty when no language has been saved.
	/// </summary>
	public static string GetLanguage()
	{
		return PlayerPrefs.GetString(languageKey);
	}

	public static void SetLanguage(string languageCode)
	{
		PlayerPrefs.SetString(languageKey, languageCode);
		PlayerPrefs.Save();
	}

	public static void SBRPromoActivated()
	{
		PlayerPrefs.SetInt(promoKey, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True, show the popup, until the promotion has been activated once.
	/// </summary>
	public static bool SBRPromoPopup()
	{
		return PlayerPrefs.GetInt(promoKey, 0) == 0;
	}
}
