/*
 * One key toggles song muting and another toggles sound-effect muting, reading the current effects
 * state to choose the direction.
 */
using UnityEngine;

public class SongMuter : MonoBehaviour {
	public KeyCode muteSongKey = KeyCode.S;
	public KeyCode muteFXKey = KeyCode.F;

	void Update() {
		if (Input.GetKeyDown(muteSongKey)) {
			Song.mute = !Song.mute;
		}

		if (Input.GetKeyDown(muteFXKey)) {
			if (SoundManager.SoundEffectsMuted)
				SoundManager.UnmuteSoundEffects();
			else
				SoundManager.MuteSoundEffects();
		}
	}
}
