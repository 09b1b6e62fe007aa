/*
 * On each trigger entry, activates the enablees and then deactivates the disablees.
 */
using UnityEngine;

public class EnableDisableTrigger : MonoBehaviour {
	public GameObject[] enablees;
	public GameObject[] disablees;

	void OnTriggerEnter2D(Collider2D other) {
		SetActive(enablees, true);
		// Disabling runs second, so an object listed in both arrays ends up inactive.
		SetActive(disablees, false);
	}

	void SetActive(GameObject[] targets, bool value) {
		// An unassigned array is skipped.
		if (targets == null) {
			return;
		}

		for (int i = 0; i < targets.Length; i++) {
			targets[i].SetActive(value);
		}
	}
}
