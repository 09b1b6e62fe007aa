/*
 * Plays the named event, attached to this object, when it starts.
 */
using UnityEngine;

public class PlayEventAtStart : MonoBehaviour 
{
	public string eventName;

	void Start()
	{
		SoundManager.PlayParentedSound(eventName, gameObject);
	}
}
