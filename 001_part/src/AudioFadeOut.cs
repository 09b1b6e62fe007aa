/*
 * Lowers the audio volume each physics step and destroys the whole object once it reaches zero.
 */
using UnityEngine;

public class AudioFadeOut : MonoBehaviour
{
	public float fadeSpeed;

	void FixedUpdate()
	{
		audio.volume -= fadeSpeed * Time.fixedDeltaTime;

		if(audio.volume <= 0.0f) 
			Destroy(gameObject);
	}
}
