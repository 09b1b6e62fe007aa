/*
 * Registers itself with the player's Ninja and follows it. Activate stops the steady emission and
 * fires one burst of burstEmission particles.
 */
using UnityEngine;

public class DamageShield : MonoBehaviour
{
		public FollowTarget followTarget;
		public ParticleSystem particles;
		public ParticleSystem burstParticles;
		public int burstEmission;

		bool dying;

		void Start ()
		{
				Ninja n = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
				n.RegisterShield (this);
				followTarget.target = n.transform;
		}
	
		public void Activate (Transform killer)
		{
				particles.enableEmission = false;
				burstParticles.Emit (burstEmission);
		}
	
		void Die ()
		{
		
		}
}
