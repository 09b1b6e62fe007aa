/*
 * Static utilities used across the game. They cover physics impulses, transform hierarchy
 * searches, angle tests, time formatting, screen bounds for orthographic cameras, projectile
 * firing and step-wise movement. The screen helpers share OrthographicBounds on Camera.main.
 * StepTowards and HomeIn move a transform one fixed step at a time and are meant to be called once
 * per physics step until they return true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class Helpers {
	/// <summary>
	/// Every impulse is scaled by this: a force of (100, 0, 0) applies an impulse of 2 along x.
	/// </summary>
	private static float forceHack = 0.02f;
	
	public static void AddImpulseForce(this Rigidbody2D rigidbody2D, Vector3 force) {
		rigidbody2D.AddForce(force * forceHack, ForceMode2D.Impulse);
	}
	
	public static Transform HighestParent(Transform target) {
		if (!target.parent) {
			return target;
		}
		
		// Recurses up the hierarchy and returns the root; a transform without a parent is its own
		// root.
		return HighestParent(target.parent);
	}
	
	public static Quaternion LookRotation(Vector3 up, bool right) {
		if (right) {
			return Quaternion.LookRotation(Vector3.forward, up);
		}
		
		// Facing back instead of forward mirrors the object for left-facing use.
		return Quaternion.LookRotation(Vector3.back, up);
	}

	public static bool AngleOnLeftSide(float angle) {
		// The angle is normalised to [0, 360): -170 becomes 190, which is on the left; 90 and 270
		// themselves are not.
		angle %= 360;
		if (angle < 0) {
			angle += 360;
		}

		return angle > 90 && angle < 270;
	}

	public static float InverseAngleDelta(float delta) {
		// Gives the same turn the other way round: -30 becomes 330, 30 becomes -330, and 0 becomes
		// -360.
		if (delta < 0) {
			return 360 + delta;

		} else {
			return delta - 360;
		}
	}

	public static string TimeToString(float time) {
		// Example: 125.456 rounds to 125.46, giving 2 minutes, 5 seconds and 46 hundredths, shown
		// as "2:05.46"; 5 hundredths are padded to "05".
		double t = System.Math.Round(time * 100.0) / 100.0;

		int minutes = (int)(t / 60);
		if (minutes > 59) {
			// Times of an hour or more show this fixed cap.
			return "59:59.99";
		}

		t -= minutes * 60;
		int seconds = (int)t;
		t -= seconds;

		t *= 100;
		t = System.Math.Round(t);

		string secPreString = seconds < 10 ? "0" : string.Empty;
		string decPostString =  t.ToString().Length == 1 ? "0" : string.Empty;

		return minutes + ":" + secPreString + seconds + "." + decPostString + t;
	}

	public static string TimeToStringForClock(float time) {
		// Example: 65.3 gives 1 minute and 5.3 seconds, formatted "5.30" and shown as "1:05.30";
		// 72.35 gives "1:12.35".
		time = (float)System.Math.Round(time, 2);
		int minutes = (int)(time / 60f);
		if (minutes > 59) {
			return "59:59.9";
		}
		
		time -= minutes * 60;

		// Two decimals, padded, for example 5 gives "5.00"; this depends on the current culture's
		// number format.
		string floatString = time.ToString("0.00");
		bool zeroSecondField = time < 10;
		// Seconds below ten need one fewer character plus a leading zero from the return line.
		int stopIndex = zeroSecondField ? 4 : 5;
		
		string finalString = floatString.Substring(0, stopIndex);
		
		return zeroSecondField ? minutes + ":0" + finalString : minutes + ":" + finalString;
	}

	public static float AnimateScoreNumber(float currentValue, float animationSpeed, float maxValue) {
		float newValue = currentValue + animationSpeed * Time.fixedDeltaTime;
		// Moves by speed times one fixed step without passing maxValue.
		if (newValue > maxValue) {
			newValue = maxValue;
		}
		
		return newValue;
	}

	public static float XYDistance(Vector3 first, Vector3 second) {
		float dx = Mathf.Abs(first.x - second.x);
		float dy = Mathf.Abs(first.y - second.y);
		// Sum of the x and y gaps, ignoring z: (0,0) to (3,4) gives 7.
		return dx + dy;
	}

	public static Bounds OrthographicBounds(this Camera camera)
	{
	    float screenAspect = (float)Screen.width / Screen.height;
	    // Example: size 5 on a 1920x1080 screen gives a box 10 high and about 17.78 wide, centred
	    // on the camera with zero depth.
	    float cameraHeight = camera.orthographicSize * 2;
	    return new Bounds(
	    camera.transform.position,
	    new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
	} 

	public static bool PositionInScreen(Vector3 position, float margin = 0) {
		Bounds bounds = OrthographicBounds(Camera.main);

		// Here the margin widens the screen area outward.
		if (position.x > bounds.max.x + margin || position.y > bounds.max.y + margin) {
			return false;
		}
		if (position.x < bounds.min.x - margin || position.y < bounds.min.y - margin) {
			return false;
		}

		return true;
	}

	public static Vector3 VectorCappedToScreen(Vector3 position, float margin = 0) {
		Bounds bounds = OrthographicBounds(Camera.main);
		
		float x = position.x;
		// Here the margin shrinks the area inward, keeping the point at least margin inside each
		// edge.
		if (x > bounds.max.x - margin) {
			x = bounds.max.x - margin;
		} else if (x < bounds.min.x + margin) {
			x = bounds.min.x + margin;
		}
		
		float y = position.y;
		if (y > bounds.max.y - margin) {
			y = bounds.max.y - margin;
		} else if (y < bounds.min.y + margin) {
			y = bounds.min.y + margin;
		}

		return new Vector3(x, y, position.z);
	}

	public static Transform FindDescendant(string descendantName, Transform target) {
		// Names match without regard to case, and the target itself is tested first; the search is
		// depth-first and returns null if nothing matches.
		if (target.name.ToLower() == descendantName.ToLower()) {
			return target;
		}

		Transform desc = null;
		
		foreach (Transform t in target) {
			desc = FindDescendant(descendantName, t);
			if (desc) {
				return desc;
			}
		}

		return desc;
	}

	public static void Clear(this System.Text.StringBuilder value) {
		value.Length = 0;
		// Dropping capacity to zero also releases the builder's buffer.
		value.Capacity = 0;
	}

	public static List<Transform> GetDescendants(Transform target)  {
		List<Transform> descendants = new List<Transform>();
		AddDescendantsFrom(target, descendants);
		
		return descendants;
	}
	
	/// <summary>
	/// Children are added before their parent, so the list ends with the starting transform itself.
	/// </summary>
	private static void AddDescendantsFrom(Transform target, List<Transform> descendants) {
		foreach (Transform t in target) {
			AddDescendantsFrom(t, descendants);
		}
		
		descendants.Add(target);
	}
	
	public static AnimationCurve GetInvertedAnimationCurve(AnimationCurve original) {
		Keyframe[] origKeys = original.keys;
		for (int i = 0; i < origKeys.Length; i++) {
			// Negating values and both tangents flips the curve upside down while keeping its
			// timing.
			origKeys[i].value = -origKeys[i].value;
			origKeys[i].inTangent = -origKeys[i].inTangent;
			origKeys[i].outTangent = -origKeys[i].outTangent;
		}

		return new AnimationCurve(origKeys);
	}
	
	public static Transform GetParentWithRigidbody2D(Transform target) {
		// The search starts at the parent, so the target's own Rigidbody2D is not considered.
		for (Transform tr = target.parent; tr; tr = tr.parent) {
			if (tr.rigidbody2D) {
				return tr;
			}
		}
		
		return null;
	}
	
	public static bool IsTransformVerticallyFlipped(Transform transform) {
		// True for a y rotation strictly between 175 and 185 degrees, allowing small drift around
		// 180.
		return transform.eulerAngles.y > 175 && transform.eulerAngles.y < 185;
	}
	
	public static Transform FindParentWithComponent<T>(Transform target) {
		// As above, the search starts at the parent and returns null when no ancestor has the
		// component.
		for (Transform tr = target.parent; tr; tr = tr.parent) {
			Component component = tr.GetComponent(typeof(T));
			if (component) {
				return tr;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Fires a pooled projectile along direction with its own launchForce; a FlowerProjectile
	/// ignores the shooter's collider.
	/// </summary>
	public static void ShootProjectile(Pooler pooler, Vector3 direction, Collider2D shooter) {
		Poolable projectile = pooler.SpawnFromPool();
		// Rotates the projectile so its right axis points along direction: (0, 1) gives 90
		// degrees.
		projectile.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		// Clears any velocity left from the pooled projectile's last use before the new impulse.
		projectile.rigidbody2D.velocity = Vector2.zero;
		
		FlowerProjectile flowerProjectile = projectile.GetComponent<FlowerProjectile>();
		if (flowerProjectile) {
			flowerProjectile.origin = shooter;
		}
		
		// The projectile must carry a BasicProjectile, whose launchForce sets the launch strength.
		AddImpulseForce(projectile.rigidbody2D, projectile.transform.right * projectile.GetComponent<BasicProjectile>().launchForce);
	}
	
	/// <summary>
	/// Moves mover one physics step toward goal at speed on x and y, keeping its own z; true once
	/// it is there.
	/// </summary>
	public static bool StepTowards(Transform mover, Vector3 goal, float speed) {
		goal.z = mover.position.z;
		mover.position = Vector3.MoveTowards(mover.position, goal, speed * Time.fixedDeltaTime);
		// Arrival is accepted within 0.001 units.
		return Vector3.Distance(mover.position, goal) <= 0.001f;
	}
	
	/// <summary>
	/// Homes mover in on target, its speed growing by acceleration every physics step; true once it
	/// is within reach on x and y.
	/// </summary>
	public static bool HomeIn(Transform mover, Transform target, ref float speed, float acceleration, float reach) {
		// The caller must keep speed between calls: acceleration 10 with a 0.02 step adds 0.2 per
		// call.
		speed += acceleration * Time.fixedDeltaTime;
		StepTowards(mover, target.position, speed);
		return Vector2.Distance(mover.position, target.position) <= reach;
	}
}
