/*
 * Spawns a looping sound prefab at start. On signals it either fades the sound out or replaces it
 * with a new copy that fades in. Faded copies destroy themselves through AudioFadeOut at zero
 * volume.
 */
using UnityEngine;

public class LoopSoundSignal : MonoBehaviour
{
	public Transform soundEffect;
	Transform playingEffect;
	public float fadeSpeed = 1.0f;
	public bool startOn = true;

	void Start()
	{
		if(startOn)
			playingEffect = Instantiate(soundEffect, transform.position, soundEffect.rotation) as Transform;
	}

	[Signal]
	void PlaySound()
	{
		if(playingEffect)
			StopPlaying();

		StartPlaying();
	}

	void StartPlaying()
	{
		playingEffect = Instantiate(soundEffect, transform.position, soundEffect.rotation) as Transform;
		
		AudioFadeIn fadeIn = playingEffect.gameObject.AddComponent<AudioFadeIn>();
		fadeIn.fadeSpeed = fadeSpeed;
	}

	[Signal]
	void StopPlaying()
	{
		if(!playingEffect)
			return;

		AudioFadeOut fadeOut = playingEffect.gameObject.AddComponent<AudioFadeOut>();
		fadeOut.fadeSpeed = fadeSpeed;
	}
}
