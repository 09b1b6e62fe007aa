/*
 * Turns off a BoulderSounds component a fixed delay after its collider enters this trigger.
 */
using UnityEngine;

public class BoulderSoundDisabler : MonoBehaviour
{
	public float delay = 2.5f;
	BoulderSounds boulderSounds;
	
	void OnTriggerEnter2D (Collider2D other) {
		BoulderSounds sounds = other.GetComponent<BoulderSounds>();
		if (sounds)
		{
			// If another boulder enters before the delay ends, every pending call disables that
			// later one.
			boulderSounds = sounds;
			Invoke("DisableSounds",delay);
		}
	}
	void DisableSounds () {
		boulderSounds.enabled = false;
	}
}
