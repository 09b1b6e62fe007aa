/*
 * Pairs a particle system with an emission count, as a serializable value for the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ShopParticles
{
	public ParticleSystem particleSystem;
	public int emission;
}
