/*
 * Detaches this object from its parent and copies the old parent's position every physics step,
 * without inheriting its rotation or scale.
 */
using UnityEngine;

public class DetachAndFollowParent : MonoBehaviour {
	Transform followTarget;

	// Use this for initialization
	void Start () {
		followTarget = transform.parent;
		transform.parent = null;
		transform.rotation = Quaternion.identity;
	}
	
	void FixedUpdate () {
		if (followTarget) {
			transform.position = followTarget.position;
		}
	}
}
