/*
 * Plays the start and stop events on signals, attached to the optional parent or to this object,
 * or unattached when parentSound is off.
 */
using UnityEngine;

public class SignalSound : MonoBehaviour 
{
	public string startEvent;
	public string stopEvent;
	public GameObject optionalParent;
	public bool parentSound = true;

	[Signal]
	void StartSound()
	{
		if(!parentSound)
		{
			SoundManager.PlaySound(startEvent);
			return;
		}

		SoundManager.PlayParentedSound(startEvent, optionalParent ? optionalParent : gameObject);
	}

	[Signal]
	void Stop()
	{
		if(!parentSound)
		{
			SoundManager.PlaySound(stopEvent);
			return;
		}

		SoundManager.PlayParentedSound(stopEvent, optionalParent ? optionalParent : gameObject);
	}
}
