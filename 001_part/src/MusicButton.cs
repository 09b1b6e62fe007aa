/*
 * Toggles music mute in both MuteManager and SoundManager, and shows the sprite that matches
 * SoundManager's muted state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour 
{
	
	public Image image;
	public Sprite musicOnSprite;
	public Sprite musicOffSprite;

	void Awake ()
	{
		SetSprite ();
	}
	
	public void ToggleMute ()
	{
		MuteManager.ToggleMusicMute ();
		SoundManager.ToggleMusic ();
		SetSprite ();
	}
	
	void SetSprite ()
	{
		// The sprite follows SoundManager's state, not a local flag, so it stays correct at Awake.
		image.sprite = SoundManager.MusicMuted ? musicOffSprite : musicOnSprite;
	}
}
