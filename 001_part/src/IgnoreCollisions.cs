/*
 * On start, tells 2D physics to skip collisions between this object's collider and each listed
 * collider.
 */
using UnityEngine;

public class IgnoreCollisions : MonoBehaviour {
	public Collider2D[] ignoredColliders;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < ignoredColliders.Length; i++) {
			Physics2D.IgnoreCollision(collider2D, ignoredColliders[i]);
		}
	}
}
