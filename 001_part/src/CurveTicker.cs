/*
 * Steps a time value through an AnimationCurve, forward or backward, scaled by timeScale, and
 * returns the scaled curve value. Callers read Value and then call Tick each step, checking Off to
 * learn when the motion has ended; looping restarts it.
 */
using UnityEngine;

[System.Serializable]
public class CurveTicker {
	public AnimationCurve curve;

	private float time;

	public float timeScale = 1;
	public float moveScale = 1;

	public bool looping = true;

	public bool tickInRealTime;

	public bool allowNegativeTime;
	
	int direction = 1;

	float? maxTime;
	float? minTime;

	public float MotionTime {
		get {
			return time;
		}
	}

	public Direction MotionDirection {
		get {
			return direction == 1 ? Direction.forward : Direction.backward;
		}
	}

	public bool Off {
		get {
			// Off is true past the last key or below zero.
			return time >= MaxTime || time < 0;
		}
	}

	public float MaxTime {
		get {
			if (maxTime == null) {
				// The last key's time is cached on first use, so later edits to the curve's keys
				// are not seen.
				maxTime = curve.keys[curve.length - 1].time;
			}
			return maxTime.Value;
		}
	}

	public float MinTime {
		get {
			if (minTime == null) {
				minTime = curve.keys[0].time;
			}
			return minTime.Value;
		}
	}
	
	public bool OnMinTime {
		get {
			return time <= MinTime;
		}
	}
	
	public bool OnMaxTime {
		get {
			return time >= MaxTime;
		}
	}

	public void ResetMotion() {
		// Forward motion restarts at 0, backward motion at the end of the curve.
		time = direction == 1 ? 0 : MaxTime;
	}

	public void Tick() {
		float deltaTime = tickInRealTime ? DeltaTimer.RealDeltaTime : Time.deltaTime;
		// Example: a 0.02 step with timeScale 2 moving backward takes 0.04 off time.
		time += deltaTime * timeScale * direction;

		if (time < 0 && !allowNegativeTime) {
			time = 0;
		}

		if (time > MaxTime) {
			time = MaxTime;
		}

		if (Off && looping) {
			ResetMotion();
		}
	}

	public void RandomizeTime() {
		time = Random.Range(0, MaxTime);
	}

	public void SetTime(float newTime) {
		time = newTime;
	}

	public void FlipDirection() {
		direction *= -1;
	}

	public void SetDirection(Direction newDirection) {
		direction = newDirection == Direction.forward ? 1 : -1;
	}

	public float Value {
		get {
			// Time is clamped into the key range before evaluating, so negative or overshooting
			// times read the end values.
			float t = time;

			t = Mathf.Max(t, MinTime);
			t = Mathf.Min(t, MaxTime);

			return curve.Evaluate(t) * moveScale;
		}
	}

	public float Completion {
		get {
			// Fraction of the run done: time 0.5 on a curve ending at 2 gives 0.25.
			return time / MaxTime;
		}
	}

	/// <summary>
	/// These values only name the direction; the sign of motion is kept in the private field as +1
	/// or -1.
	/// </summary>
	public enum Direction : int {
		forward = 0,
		backward = 1
	}
}
