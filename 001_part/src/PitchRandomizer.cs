/*
 * Shifts the audio pitch once by a random amount up to maxAmount, and downward as well unless
 * negative shifts are turned off.
 */
using UnityEngine;

public class PitchRandomizer : MonoBehaviour 
{
	public float maxAmount;
	public bool allowNegativePitch = true;

	void Start()
	{
		float minAmount = allowNegativePitch ? -maxAmount : 0;
		float randomAmount = Random.Range(minAmount, maxAmount);
		audio.pitch += randomAmount;
	}
}
