/*
 * Copies the inspector pitch randomization onto the given Fabric audio component at start.
 */
using UnityEngine;
using Fabric;

public class FabricTesting : MonoBehaviour 
{
	public AudioComponent component;
	public float pitchRandomization;

	void Start()
	{
		component.PitchRandomization = pitchRandomization;
	}
}
