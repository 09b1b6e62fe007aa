/*
 * Plays the named sound event, unattached, when PlaySound is called.
 */
using UnityEngine;

public class SoundEventPlayer : MonoBehaviour 
{
	public string soundEvent;

	public void PlaySound()
	{
		SoundManager.PlaySound(soundEvent);
	}
}
