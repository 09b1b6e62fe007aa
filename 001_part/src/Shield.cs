/*
 * Bubble that follows the player. While its collider is on, the ninja's own collider stays off
 * except during attacks. GetHit pops the bubble: it plays a sound and burst, restores the ninja's
 * collider, computes a push force and deactivates the bubble after forceTime. Until then,
 * FixedUpdate feeds the decaying push into the ninja's horizontal velocity.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
		public string popSoundEvent;

		public int burstEmission;
		public float pushForce;
		public float slowDown;
		public float forceTime;
		public float downForceFactor;
	
		public ParticleSystem particles;
		public ParticleSystem burstParticles;
	
		Ninja ninja;
		Vector2 force;
	
		void Start ()
		{
				ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
				GetComponent<FollowTarget> ().target = ninja.transform;
		}
	
		void FixedUpdate ()
		{
				if (collider2D.enabled) {
						ninja.collider2D.enabled = !ninja.AttackInProgress;
				} else {
						if (ninja.AttackInProgress) {
								force = Vector2.zero;
						}
			
						if (force != Vector2.zero) {
								float xVelocity = ninja.rigidbody2D.velocity.x;
				
								// The push is added only when the ninja is still horizontally or
								// moving against it; the zero test is needed because Mathf.Sign(0)
								// is 1.
								if (ninja.rigidbody2D.velocity.x == 0 || Mathf.Sign (xVelocity) != Mathf.Sign (force.x)) {
										xVelocity += force.x;
								} 
				
								ninja.rigidbody2D.velocity = new Vector2 (xVelocity, ninja.rigidbody2D.velocity.y);
				
								// With slowDown 0.9, a force of 5 becomes 4.5, then 4.05.
								force *= slowDown;
						}
				}
		}
	
		public void GetHit (Collider2D hitCollider)
		{
				SoundManager.PlayParentedSound (popSoundEvent, gameObject);
				burstParticles.Emit (burstEmission);
				ninja.collider2D.enabled = true;
				particles.enableEmission = false;
				collider2D.enabled = false;
				Invoke ("Disable", forceTime);
		
				if (hitCollider.GetComponent<CircleCollider2D> ()) {
						// Circle colliders push away from the hitter's centre, and other colliders
						// push along the hitter's up axis.
						force = (transform.position - hitCollider.transform.position).normalized * pushForce;
				} else {
						force = hitCollider.transform.up * pushForce;
				}
		
				// During an attack only Spikes apply the push, ending the attack; any other hit
				// clears the force and leaves velocity alone.
				if (ninja.AttackInProgress) {
						if (!hitCollider.GetComponent<Spikes> ()) {
								force = Vector2.zero;
								return;
						} else {
								ninja.StopAttacking ();
						}
				}
		
				ninja.rigidbody2D.velocity = force;
				// A downward push is scaled, so y −8 with downForceFactor 0.5 becomes −4.
				if (ninja.rigidbody2D.velocity.y < 0) {
						ninja.rigidbody2D.velocity = new Vector2 (ninja.rigidbody2D.velocity.x, ninja.rigidbody2D.velocity.y * downForceFactor);
				}
		}
	
		void Disable ()
		{
				gameObject.SetActive (false);
		}
	
		public void Activate (Transform killer)
		{
		}
}
