/*
 * Holds a landing sound prefab and caches the Mover component at start.
 */
using UnityEngine;

public class NinjaSounds : MonoBehaviour
{
	public Transform landingSound;

	Mover mover;
	Transform landingSoundPlaying;

	void Start()
	{
		mover = GetComponent<Mover>();
	}
}
