/*
 * On the first trigger entry, activates every target and disables its own collider, so it fires
 * once.
 */
using UnityEngine;

public class EnableByTrigger : MonoBehaviour {
	public GameObject[] targets;

	void OnTriggerEnter2D(Collider2D other) {
		foreach (GameObject target in targets) {
			target.SetActive(true);
		}

		collider2D.enabled = false;
	}
}
