/*
 * Lets a PlaySoundFromAnimation source play only while a collider stays in this trigger, and
 * blocks it again 0.1 seconds after the stays stop. Enable and Disable switch the collider and
 * this component together.
 */
using UnityEngine;

public class AnimationSoundArea : MonoBehaviour 
{
	public PlaySoundFromAnimation soundSource;
	public bool disableSoundsAtStart = true;
	private static float disableDelay = 0.1f;

	private bool ninjaWasOnArea;

	void Awake()
	{
		if(disableSoundsAtStart)
			soundSource.soundAllowed = false;
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(!soundSource)
			return;

		if(!ninjaWasOnArea)
			soundSource.soundAllowed = true;

		ninjaWasOnArea = true;

		// Restarting the timer on each stay frame keeps sound allowed for as long as contact
		// lasts.
		CancelInvoke("DisableSound");
		Invoke("DisableSound", disableDelay);
	}

	void DisableSound()
	{
		soundSource.soundAllowed = false;
		ninjaWasOnArea = false;
	}

	[Signal]
	void Enable()
	{
		collider2D.enabled = enabled = true;
	}

	[Signal]
	void Disable()
	{
		collider2D.enabled = enabled = false;
	}
}
