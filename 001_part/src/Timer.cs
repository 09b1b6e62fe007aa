using UnityEngine;

/// <summary>
/// Counts physics steps: each FixedTick adds Time.fixedDeltaTime and returns true once the
/// duration is reached, then the count restarts from zero.
/// </summary>
public class Timer
{
	private float duration;
	private float currentTime;

	/// <summary>
	/// Time counted so far; setting it shifts when the next tick fires.
	/// </summary>
	public float CurrentTime
	{
		get { return currentTime; }
		set { currentTime = value; }
	}

	/// <summary>
	/// With fireAtStart the count starts full, so the first tick fires.
	/// </summary>
	public Timer(float duration, bool fireAtStart)
	{
		this.duration = duration;
		currentTime = fireAtStart ? duration : 0;
	}

	public bool FixedTick()
	{
		currentTime += Time.fixedDeltaTime;
		// The small margin keeps summed steps, such as 50 steps of 0.02, counting as a full second.
		if (currentTime < duration - 0.0001f)
			return false;

		currentTime = 0;
		return true;
	}
}
