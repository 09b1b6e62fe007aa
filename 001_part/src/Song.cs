/*
 * Plays music and fades between songs, with one static active song. ChangeSong fades the active
 * song out and fades this one in from zero. Fades move a virtual volume, and every physics step
 * sets the real volume to zero while the static mute flag is on, or to the virtual volume
 * otherwise.
 */
using UnityEngine;

public class Song : MonoBehaviour
{
	public bool playOnAwake = true;
	static Song activeSong;
	FadeDirection fadeDirection;
	/// <summary>
	/// Shared by all songs; at 1.0, a full fade from volume 1 takes one second.
	/// </summary>
	static float fadeSpeed = 1.0f;
	float targetVolume;
	float virtualVolume;
	public static bool mute;
	
	public enum FadeDirection
	{
		none = 0,
		up = 1,
		down = 2
	}
	
	void Awake()
	{
		if(playOnAwake)
		{
			activeSong = this;
			audio.Play();
		}
		
		// The starting inspector volume becomes the fade-in target.
		virtualVolume = audio.volume;
		targetVolume = virtualVolume;

		if(mute)
			Mute();

		ApplyVolume();
	}
	
	void FixedUpdate()
	{	
		HandleMuting();
	
		if(fadeDirection == FadeDirection.down)
			HandleFadeOut();
		else
		if(fadeDirection == FadeDirection.up)
			HandleFadeIn();
	}

	void HandleMuting()
	{
		if(mute)
			Mute();
		else
			Unmute();
	}

	void ApplyVolume()
	{
		if(!mute)
			audio.volume = virtualVolume;
	}
	
	void HandleFadeIn()
	{
		virtualVolume += Time.fixedDeltaTime * fadeSpeed;

		if(virtualVolume >= targetVolume)
		{
			virtualVolume = targetVolume;
			fadeDirection = FadeDirection.none;
		}

		ApplyVolume();
	}
	
	void HandleFadeOut()
	{
		// Fading out only lowers the volume; the clip keeps playing.
		virtualVolume -= Time.deltaTime * fadeSpeed;

		if(virtualVolume <= 0.0f)
			fadeDirection = FadeDirection.none;
	
		ApplyVolume();
	}
	
	public static void SetFadeSpeed(float value)
	{
		fadeSpeed = value;
	}
	
	public static void StopPlaying()
	{
		if(activeSong)
			activeSong.FadeOut();
	}
	
	public void FadeIn()
	{
		virtualVolume = 0.0f;
		ApplyVolume();
		fadeDirection = FadeDirection.up;
		audio.Play();
	}
	
	public void FadeOut()
	{
		fadeDirection = FadeDirection.down;
	}
	
	[Signal]
	void ChangeSong()
	{
		if(activeSong)
			activeSong.FadeOut();
		
		activeSong = this;
		FadeIn();
	}

	public void Play()
	{
		ChangeSong();
	}

	public void Mute()
	{
		audio.volume = 0.0f;
	}

	public void Unmute()
	{
		audio.volume = virtualVolume;
	}
}
