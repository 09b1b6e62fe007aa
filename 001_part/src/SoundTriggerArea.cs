/*
 * Plays playEvent the first time a collider stays in the trigger. It plays stopEvent once stay
 * callbacks have stopped for 0.1 seconds, because each stay pushes the pending DisableSound call
 * back. Sounds are parented to soundParent when one is set.
 */
using UnityEngine;

public class SoundTriggerArea : MonoBehaviour {

	public GameObject soundParent;
	public string playEvent;
	public string stopEvent;
	bool ninjaWasOnArea;
	static float disableDelay = 0.1f;

	void OnTriggerStay2D(Collider2D other)
	{
		if (!ninjaWasOnArea)
		{
			if (soundParent)
				SoundManager.PlayParentedSound (playEvent, soundParent);
			else
				SoundManager.PlaySound (playEvent);
		}
		ninjaWasOnArea = true;

		CancelInvoke ("DisableSound");
		Invoke ("DisableSound", disableDelay);
	}

	void DisableSound()
	{
		if (ninjaWasOnArea)
		{
			if (soundParent)
				SoundManager.PlayParentedSound (stopEvent, soundParent);
			else
				SoundManager.PlaySound (stopEvent);
		}
		ninjaWasOnArea = false;
	}

	[Signal]
	void Enable()
	{
		collider2D.enabled = true;
		enabled = true;
	}

	[Signal]
	void Disable()
	{
		collider2D.enabled = false;
		enabled = false;
	}
}
