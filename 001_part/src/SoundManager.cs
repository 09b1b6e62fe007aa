/*
 * Static front end over Fabric's EventManager, backed by the most recently awoken instance. Its
 * Awake looks up the SFX, Music and level-sound groups under FabricDestroyer. Parented sounds that
 * post successfully are tracked so ClearParentedSounds can stop them. Clearing also sets locked,
 * and while locked, parented requests are queued instead of played. The next instance's Awake
 * schedules Unlock 0.2 seconds later, which replays queued sounds whose objects still exist. The
 * SFX mute choice is a static flag, so it carries over to new instances.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class SoundManager : MonoBehaviour 
{
	private static SoundManager soundManager;
	private static bool soundMuted = false;
	public static bool SoundEffectsMuted
	{
		// Reads the live group state and returns false when no group was found.
		get { return soundManager.sfxGroup && soundManager.sfxGroup.Mute; }
	}
	private GroupComponent sfxGroup;
	private GroupComponent musicGroup;
	public string levelSoundsName = "Level Sounds";
	private GroupComponent levelSoundsGroup;

	private List<GameObjectAndString> parentedSounds;

	public static bool locked;
	private static List<GameObjectAndString> lockSounds;

	public static bool MusicMuted
	{
		get { return soundManager.musicGroup && soundManager.musicGroup.Mute; }
	}

	void Awake()
	{
		soundManager = this;
		if (parentedSounds == null)
			parentedSounds = new List<GameObjectAndString>();
		// Groups are looked up only when a Fabric EventManager exists. Otherwise they stay null
		// and the mute methods return early.
		if (EventManager.Instance)
		{
			sfxGroup = FabricDestroyer.instance.transform.Find ("SFX Group").GetComponent<GroupComponent> ();
			musicGroup = FabricDestroyer.instance.transform.Find ("Music Group").GetComponent<GroupComponent> ();

			Transform levels = Helpers.FindDescendant (levelSoundsName, FabricDestroyer.instance.transform);
			if (levels)
				levelSoundsGroup = levels.GetComponent<GroupComponent> ();
		}

		// Applies the kept mute choice to the newly found group.
		if (soundMuted)
			MuteSFX ();

		// Level sounds are unmuted on every Awake, undoing MuteLevelSounds.
		if (levelSoundsGroup)
			levelSoundsGroup.Mute = false;

		if (locked)
			Invoke ("Unlock", 0.2f);
	}

	void Unlock()
	{
		locked = false;
		if (lockSounds == null)
			return;
		for (int i = 0; i < lockSounds.Count; i++)
		{
			// Skips entries whose object has been destroyed since queuing.
			if (lockSounds[i].GameObject)
				PlayParentedSound (lockSounds [i].String, lockSounds [i].GameObject);
		}
		lockSounds.Clear ();
	}

	public static void ClearParentedSounds()
	{
		for (int i = 0; i < soundManager.parentedSounds.Count; i++)
		{
			GameObjectAndString sound = soundManager.parentedSounds[i];
			// Posts a stop for each tracked event name before the list is emptied.
			EventManager.Instance.PostEvent(sound.String, EventAction.StopSound);
		}
		soundManager.parentedSounds.Clear ();
		// From here on, parented requests wait in lockSounds until the next instance's Unlock.
		locked = true;
	}

	public static void MuteLevelSounds()
	{
		if (soundManager.levelSoundsGroup)
			soundManager.levelSoundsGroup.Mute = true;
	}

	private void MuteSFX()
	{
		if (!sfxGroup)
			return;
		sfxGroup.Mute = true;
	}

	private void UnmuteSFX()
	{
		if (!sfxGroup)
			return;
		sfxGroup.Mute = false;
	}

	public static void MuteSoundEffects()
	{
		soundMuted = true;
		soundManager.MuteSFX();
	}

	public static void UnmuteSoundEffects()
	{
		soundMuted = false;
		soundManager.UnmuteSFX();
	}

	public static void PlaySound(string eventName)
	{
		if (eventName.Length < 1)
			return;
		EventManager.Instance.PostEvent(eventName);
	}

	public static void PlayParentedSound(string eventName, GameObject parent)
	{
		// The lock check comes before the empty-name check, so empty names get queued too. Unlock
		// later drops them through this same path.
		if (locked)
		{
			if (lockSounds == null)
				lockSounds = new List<GameObjectAndString>();
			lockSounds.Add(new GameObjectAndString(parent, eventName));
			return;
		}
			
		if (eventName.Length < 1)
			return;

		// This event is posted without a parent and is not tracked, so ClearParentedSounds does
		// not stop it.
		if (eventName == "Menu/Pause/Replay")
		{
			PlaySound(eventName);
			return;
		}

		var result = EventManager.Instance.PostEvent(eventName, parent);
		// Only posts that EventManager reports as successful are tracked.
		if (result)
		{
			soundManager.parentedSounds.Add(new GameObjectAndString(parent, eventName));
		}
	}

	public static void ToggleSounds()
	{
		// Toggles from the static flag, not from the group's current state.
		if (soundMuted)
			UnmuteSoundEffects();
		else
			MuteSoundEffects();
	}

	public static void ToggleMusic()
	{
		soundManager.ToggleInstanceMusic();
	}

	public static void ChangeSoundPitch(string eventName, float pitch)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetPitch, pitch);
	}

	public static void ChangeSoundPitch(string eventName, float pitch, GameObject parent)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetPitch, pitch, parent);
	}

	public static void ChangeSoundVolume(string eventName, float volume, GameObject parent)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetVolume, volume, parent);
	}

	private void ToggleInstanceMusic()
	{
		if (!musicGroup)
			return;
		musicGroup.Mute = !musicGroup.Mute;
	}

	public static void SetParameter()
	{
	}
}

/// <summary>
/// Fixed pair of an owning object and an event name, used for both tracked and queued sounds.
/// </summary>
public class GameObjectAndString
{
	private GameObject _gameObject;
	private string _string;

	public GameObjectAndString(GameObject gameObject, string stringValue)
	{
		_gameObject = gameObject;
		_string = stringValue;
	}

	public GameObject GameObject
	{
		get { return _gameObject; }
	}

	public string String
	{
		get { return _string; }
	}
}
