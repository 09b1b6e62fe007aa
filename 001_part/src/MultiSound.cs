using UnityEngine;

public class MultiSound : MonoBehaviour
{
	public AudioClip[] sounds;

	void Start()
	{
		// The integer overload excludes the upper bound, so any clip index can be picked; an empty
		// array throws.
		int random = Random.Range(0,sounds.Length);

		audio.clip = sounds[random];
		audio.Play();
	}
}
