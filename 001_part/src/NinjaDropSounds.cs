/*
 * Picks a landing sound by how far the ninja fell since StartDrop recorded the height.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundEventAndValue
{
	public string soundEvent;
	public float value;
}

public class NinjaDropSounds : MonoBehaviour
{
	public Rigidbody2D ninjaRigidbody;
	public SoundEventAndValue[] soundEvents; //sorted from lowest to highest

	float dropStartHeight;
	bool dropInProgress;

	public void PlayDropSound()
	{
		int soundIndex = 0;
		float distance = Mathf.Abs(transform.position.y  - dropStartHeight);

		for(int i = 0; i < soundEvents.Length; i++)
		{
			// Keeps the last entry whose value does not exceed the distance: with values 1, 3 and
			// 6, a drop of 4 picks index 1, and a drop below 1 still picks index 0.
			if(soundEvents[i].value > distance)
				break;

			soundIndex = i;
		}

		SoundManager.PlayParentedSound(soundEvents[soundIndex].soundEvent, gameObject);
		dropInProgress = false;
	}

	public void StartDrop()
	{
		if(dropInProgress)
			return;

		dropStartHeight = transform.position.y;
		dropInProgress = true;
	}
}
