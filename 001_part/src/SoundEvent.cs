/*
 * Spawns a sound prefab at an optional position, or here, on each call, or only on the first call
 * when oneTime is set.
 */
using UnityEngine;

public class SoundEvent : MonoBehaviour
{
	public Transform soundEffect;
	public Transform optionalPosition;
	public bool oneTime;

	bool hasPlayed;
	
	public void PlaySound()
	{
		if(oneTime)
		{
			if(hasPlayed)
				return;
			else
				hasPlayed = true;
		}

		Vector3 position = optionalPosition ? optionalPosition.position : transform.position;
		Instantiate(soundEffect, position, soundEffect.rotation);
	}
}
