/*
 * Copies the target's position and rotation every physics step; it does nothing without a target.
 */
using UnityEngine;

public class FollowAndRotateToTarget : MonoBehaviour {
	public Transform target;
	
	void FixedUpdate() {
		if (!target) {
			return;
		}
		
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
