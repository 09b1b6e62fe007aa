/*
 * Multiplies the player's Mover walkMaxSpeed by speedMultiplier once at start, so 6 × 1.5 gives 9,
 * and follows the player. Each fixed step fires both particle bursts when the ninja goes from not
 * walking to walking. Once he is dead, all emission stops and the component disables itself.
 */
using UnityEngine;

public class RunningShoes : MonoBehaviour
{
		public int firstBurst;
		public int secondBurst;
		public float speedMultiplier;

		public ParticleSystem[] particles;
		public ParticleSystem firstBurstParticles;
		public ParticleSystem secondBurstParticles;

		Ninja ninja;
		bool wasNinjaWalking;
	
		void Start ()
		{
				Mover mover = GameObject.FindGameObjectWithTag ("Player").GetComponent<Mover> ();
				mover.walkMaxSpeed *= speedMultiplier;
				ninja = mover.GetComponent<Ninja> ();
				GetComponent<FollowTarget> ().target = mover.transform;
		}

		void FixedUpdate ()
		{
				if (ninja.Dead) {
						for (int i = 0; i < particles.Length; i++) {
								particles [i].enableEmission = false;
						}
						enabled = false;
						return;
				}

				if (!wasNinjaWalking && ninja.Walking) {
						firstBurstParticles.Emit (firstBurst);
						secondBurstParticles.Emit (secondBurst);
				}
				wasNinjaWalking = ninja.Walking;
		}
}
