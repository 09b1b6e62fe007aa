/*
 * Drives a looping sound's pitch from a rigidbody's speed. Start searches Fabric's EventManager
 * hierarchy for the AudioComponent whose EventListener handles soundEvent. It stores each event's
 * first-seen pitch in a static dictionary, so later instances start from that base pitch and not
 * from one an earlier instance raised.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class VelocityLoopSound : MonoBehaviour 
{
	public string soundEvent;
	public string soundEventStop;
	private static Dictionary<string, float> pitches;
	public AudioComponent audioComponent;
	public bool playSoundAtStart = true;
	public float velocityEffectAmount;
	public Rigidbody2D targetRigidbody;
	private float startPitch;

	void Start()
	{
		audioComponent = FindAudioComponent (EventManager.Instance.transform);
		if (pitches == null)
			pitches = new Dictionary<string, float>();
		if (pitches.ContainsKey (soundEvent))
		{
			audioComponent.Pitch = pitches [soundEvent];
		}
		else
		{
			pitches [soundEvent] = audioComponent.Pitch;
		}
		startPitch = audioComponent.Pitch;
		if (playSoundAtStart)
			SoundManager.PlayParentedSound (soundEvent, gameObject);
	}

	void FixedUpdate()
	{
		if (targetRigidbody)
			audioComponent.Pitch = startPitch + targetRigidbody.velocity.magnitude * velocityEffectAmount;
	}

	/// <summary>
	/// Depth-first search that returns null when no listener matches soundEvent.
	/// </summary>
	AudioComponent FindAudioComponent(Transform target)
	{
		EventListener eventListener = target.GetComponent<EventListener>();
		if (eventListener && eventListener._eventName == soundEvent)
		{
			return target.GetComponent<AudioComponent>();
		}

		foreach (Transform child in target)
		{
			AudioComponent found = FindAudioComponent(child);
			
			if (found)
				return found;
		}
		
		return null;
	}

	public void ChangeStartPitch(float multiplier)
	{
		// Scales only the base pitch, which FixedUpdate uses while targetRigidbody is set.
		startPitch *= multiplier;
	}

	public void StopSound()
	{
		SoundManager.PlayParentedSound (soundEventStop, gameObject);
	}
}
