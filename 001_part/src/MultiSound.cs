/*
 * Plays one randomly chosen clip from the list at start.
 */
using UnityEngine;

public class MultiSound : MonoBehaviour
{
	public AudioClip[] sounds;

	void Start()
	{
		audio.clip = sounds[Random.Range(0,sounds.Length)];
		audio.Play();
	}
}
