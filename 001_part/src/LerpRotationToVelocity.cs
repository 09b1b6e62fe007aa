/*
 * Turns this object to face along its Rigidbody2D velocity, easing toward that rotation each
 * physics step.
 */
using UnityEngine;

public class LerpRotationToVelocity : MonoBehaviour {
	public bool flip;
	public float lerpSpeed;

	void FixedUpdate() {
		Quaternion old = transform.rotation;
		// Setting right snaps the rotation to the velocity, which the lerp below then blends back
		// from the old rotation.
		transform.right = rigidbody2D.velocity;

		if (flip) {
			// Flip turns the object 180 degrees about its x axis.
			transform.Rotate(Vector3.right * 180);
		}

		transform.rotation = Quaternion.Lerp(old, transform.rotation, Time.fixedDeltaTime * lerpSpeed);
	}
}
