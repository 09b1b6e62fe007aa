/*
 * Destroys its own GameObject once it has no child transforms, checking every frame.
 */
using UnityEngine;

public class DieIfNoChildren : MonoBehaviour {
	void Update () {
		if (transform.childCount < 1) {
			Destroy(gameObject);
		}
	}
}
