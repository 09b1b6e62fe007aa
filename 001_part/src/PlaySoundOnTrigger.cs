/*
 * Plays a sound on any trigger entry, and destroys the object afterward if oneHit is set.
 */
using UnityEngine;

public class PlaySoundOnTrigger : MonoBehaviour
{
	public string sound;
	public bool oneHit;

	void OnTriggerEnter2D(Collider2D other)
	{
		SoundManager.PlayParentedSound(sound, gameObject);

		if(oneHit)
			Destroy(gameObject);
	}
}
