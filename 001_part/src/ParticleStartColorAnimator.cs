/*
 * Copies targetColor to the particles' start color on every physics step, so animating that field
 * drives the particles.
 */
using UnityEngine;

public class ParticleStartColorAnimator : MonoBehaviour 
{
	public Color targetColor;
	public ParticleSystem particles;
	
	void FixedUpdate()
	{
		particles.startColor = targetColor;
	}
}
