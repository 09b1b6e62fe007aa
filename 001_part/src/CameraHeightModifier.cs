/*
 * Copies this object's vertical offset and smoothing onto the main camera's follower when anything
 * enters its trigger.
 */
using UnityEngine;

public class CameraHeightModifier : MonoBehaviour {
	CameraFollow cameraFollow;
	public float cameraYOffset = 2;
	public float cameraYSmoothTime = .2f;
	
	void Start () {
		// The main camera must carry a CameraFollow.
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
	}

	void OnTriggerEnter2D (Collider2D other) {
		ChangeCameraSettings();
	}
	public void ChangeCameraSettings () {
		cameraFollow.yOffset = this.cameraYOffset;
		cameraFollow.yFollowSmoothTime = this.cameraYSmoothTime;
	}
}
