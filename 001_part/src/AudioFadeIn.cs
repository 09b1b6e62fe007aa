/*
 * Starts an audio source silent, then raises its volume each physics step up to the level it had
 * in Awake, and removes itself once it gets there.
 */
using UnityEngine;

public class AudioFadeIn : MonoBehaviour
{
	public float fadeSpeed;
	private float targetVolume;

	void Awake()
	{
		targetVolume = audio.volume;
		audio.volume = 0.0f;
	}

	void FixedUpdate()
	{
		audio.volume += fadeSpeed * Time.fixedDeltaTime;

		if(audio.volume >= targetVolume) 
		{
			audio.volume = targetVolume;
			Destroy(this);
		}
	}
}
