/*
 * Attaches the sibling Mover to a Roller whose child it hits, and detaches it when it hits
 * anything else.
 */
using UnityEngine;

public class CogCollisions : MonoBehaviour {
	
	Mover mover;

	void Start () {
		mover = GetComponent<Mover>();
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.parent)
		{
			// Hitting a part of the current platform is ignored, so it neither re-enters nor
			// exits.
			if (collision.transform.parent == mover.RotatingPlatform) return;
			var roller = collision.transform.parent.GetComponent<Roller>();
			if (roller)
			{
				mover.EnterRotatingPlatform(roller);
				return;
			}
		}
		if (mover.RotatingPlatform)
		{
			mover.ExitFromRotatingPlatform();
		}
	}
}
