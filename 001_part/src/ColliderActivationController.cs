/*
 * Collects every Collider2D on this object and its descendants, and keeps them disabled until the
 * Player-tagged ninja comes within activationDistance. Each physics step compares the 3D distance
 * and flips all colliders on or off at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns off every Collider2D under this object until the Player-tagged ninja is within
/// activationDistance.
/// </summary>
public class ColliderActivationController : MonoBehaviour {
	public float activationDistance = 15;

	bool activated;

	List<Collider2D> colliders;

	Ninja ninja;

	// Use this for initialization
	void Start () {
		colliders = new List<Collider2D>();

		AddCollider(transform);

		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();

		ToggleColliders(false);
	}
	
	void FixedUpdate () {
		// The colliders are only toggled when this result differs from the activated flag, not on
		// every step.
		bool shouldBeActive = Vector3.Distance(ninja.transform.position, transform.position) <= activationDistance;

		if (activated) {
			if (!shouldBeActive) {
				ToggleColliders(false);
				activated = false;
			}

		} else {
			if (shouldBeActive) {
				ToggleColliders(true);
				activated = true;
			}
		}
	}

	void ToggleColliders(bool value) {
		for (int i = 0; i < colliders.Count; i++) {
			colliders[i].enabled = value;
		}
	}

	void AddCollider(Transform target) {
		// The recursion visits children first, so the list also holds this object's own collider,
		// if it has one.
		foreach (Transform t in target) {
			AddCollider(t);
		}

		if (target.collider2D) {
			colliders.Add(target.collider2D);
		}
	}
}
