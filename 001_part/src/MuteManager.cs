using UnityEngine;

/// <summary>
/// Saves the player's music and sound-effect mute choices. Placed in a scene with the
/// SoundManager, it applies the saved choices again at start (SoundManager alone keeps only an
/// unsaved flag) and refreshes the mute buttons.
/// </summary>
public class MuteManager : MonoBehaviour 
{
	private const string musicKey = "Music Muted";
	private const string sfxKey = "SFX Muted";
	
	/// <summary>
	/// Called just before SoundManager.ToggleMusic, so the saved value is the state after it.
	/// </summary>
	public static void ToggleMusicMute ()
	{
		Save (musicKey, !SoundManager.MusicMuted);
	}
	
	/// <summary>
	/// Called just before SoundManager.ToggleSounds, so the saved value is the state after it.
	/// </summary>
	public static void ToggleSFXMute ()
	{
		Save (sfxKey, !SoundManager.SoundEffectsMuted);
	}
	
	static void Save (string key, bool muted)
	{
		PlayerPrefs.SetInt (key, muted ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Start comes after every Awake, so SoundManager has found its groups and the buttons have
	/// set their sprites, which are set again here.
	/// </summary>
	void Start ()
	{
		if(PlayerPrefs.HasKey (sfxKey))
		{
			if(PlayerPrefs.GetInt (sfxKey) == 1)
			{
				SoundManager.MuteSoundEffects ();
			}
			else
			{
				SoundManager.UnmuteSoundEffects ();
			}
		}
		if(PlayerPrefs.HasKey (musicKey) && (PlayerPrefs.GetInt (musicKey) == 1) != SoundManager.MusicMuted)
		{
			SoundManager.ToggleMusic ();
		}
		
		foreach(SFXButton button in FindObjectsOfType<SFXButton>())
		{
			button.SendMessage ("SetSprite");
		}
		foreach(MusicButton button in FindObjectsOfType<MusicButton>())
		{
			button.SendMessage ("SetSprite");
		}
	}
}
