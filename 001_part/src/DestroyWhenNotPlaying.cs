/*
 * Destroys the object once its audio source stops playing.
 */
using UnityEngine;

public class DestroyWhenNotPlaying : MonoBehaviour
{
	void FixedUpdate()
	{
		if(!audio.isPlaying)
			Destroy(gameObject);
	}
}
