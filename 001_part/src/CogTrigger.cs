/*
 * While its trigger overlaps a child of a Roller, it keeps asking the parent Mover to enter that
 * platform.
 */
using UnityEngine;

public class CogTrigger : MonoBehaviour {

	private Mover mover;

	private void Start()
	{
		// Start assumes this object has a parent that carries a Mover.
		mover = transform.parent.GetComponent<Mover>();
	}

	private void OnTriggerStay2D(Collider2D other) {
		var roller = ParentRoller(other);
		if (roller)
		{
			// Repeats each physics step; the Mover ignores its current platform and a forbidden
			// one.
			mover.EnterRotatingPlatform(roller);
		}
	}
	
	private Roller ParentRoller(Collider2D target)
	{
		if (!target.transform.parent) return null;
		return target.transform.parent.GetComponent<Roller>();
	}
}
