using UnityEngine;

/// <summary>
/// Screen ratio helpers.
/// </summary>
public static class ResolutionManager
{
	/// <summary>
	/// Width-to-height ratio rounded to two decimals, so ratios that differ only by pixel
	/// rounding compare equal: 1920x1080 and 1366x768 both give 1.78, 2400x1080 gives 2.22.
	/// </summary>
	public static float GetRoundedRatio (int width, int height)
	{
		return Mathf.Round ((float)width / height * 100.0f) / 100.0f;
	}
}
