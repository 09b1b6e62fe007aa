/*
 * Logs the attached Rigidbody2D's velocity every frame.
 */
using UnityEngine;

public class PrintVelocity : MonoBehaviour {
	void Update() {
		print(rigidbody2D.velocity);
	}
}
