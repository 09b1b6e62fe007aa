/*
 * Shifts the audio volume once at start by a random amount within plus or minus maxAmount.
 */
using UnityEngine;

public class VolumeRandomization : MonoBehaviour
{
	public float maxAmount;

	void Start()
	{
		audio.volume += Random.Range(-maxAmount,maxAmount);
	}
}
