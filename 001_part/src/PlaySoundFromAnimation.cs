/*
 * Plays a named sound when allowed, attached to this object or unattached. AnimationSoundArea can
 * switch the allow flag.
 */
using UnityEngine;

public class PlaySoundFromAnimation : MonoBehaviour 
{
	public bool soundAllowed = true;
	public bool parentSound = true;

	public void PlaySound(string soundEventName)
	{
		if(!soundAllowed)
			return;

		if(parentSound)
			SoundManager.PlayParentedSound(soundEventName, gameObject);
		else
			SoundManager.PlaySound(soundEventName);
	}
}
