/*
 * Toggles sound effect mute in both MuteManager and SoundManager, and shows the sprite that
 * matches SoundManager's muted state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXButton : MonoBehaviour 
{
	public Image image;
	public Sprite soundsOnButton;
	public Sprite soundsOffButton;

	void Awake ()
	{
		SetSprite ();
	}
	
	public void ToggleMute ()
	{
		MuteManager.ToggleSFXMute ();
		SoundManager.ToggleSounds ();
		SetSprite ();
	}
	
	void SetSprite ()
	{
		// Reads SoundManager after the toggles, so the icon matches the state that was actually
		// applied.
		image.sprite = SoundManager.SoundEffectsMuted ? soundsOffButton : soundsOnButton;
	}
}
