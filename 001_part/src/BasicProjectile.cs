/*
 * Pooled projectile that expires after lifeTime seconds. On a trigger hit it damages a Ninja, pops
 * a Shield or hurts an Enemy, then bursts particles and goes inert. After a hit it stays active,
 * with its collider and non-particle children off, until the scheduled Disappear returns it to the
 * pool.
 */
using UnityEngine;

public class BasicProjectile : Poolable
{
		public float lifeTime = 10; 
		public string hitSound;
		public string ninjaHitSound;
		public float launchForce;
		public int hitEmission = 25;
		public ParticleSystem particles;
		public ParticleSystem hitParticles;
	
		public override void WakeUp ()
		{
				base.WakeUp ();
				// Schedules the return to the pool; ResetForPool cancels every pending Invoke, so
				// an earlier return stops this timer.
				Invoke ("Disappear", lifeTime);
				ToggleMainComponents (true);
				particles.enableEmission = true;
		}
	
		public virtual void Disappear ()
		{
				if (gameObject.activeSelf) {
						ResetForPool ();
				}
		}
	
		protected virtual void OnTriggerEnter2D (Collider2D other)
		{
				string soundToPlay = hitSound;
				Ninja n = other.GetComponent<Ninja> ();
				if (n) {
						// The Ninja sound replaces hitSound only when ninjaHitSound is non-empty.
						if (ninjaHitSound != null && ninjaHitSound.Length > 0) {
								soundToPlay = ninjaHitSound;
						}
						n.TakeDamage (transform, true);
				}

				// A raised Shield that the projectile touches takes the hit.
				Shield shield = other.GetComponent<Shield> ();
				if (shield) {
						shield.GetHit (collider2D);
				}

				// The three checks are independent, so one collider carrying several of these
				// components gets every effect.
				Enemy enemy = other.GetComponent<Enemy> ();
				if (enemy) {
						enemy.Hurt (0.2f, false, false);
				}
		
				BlowUp ();
				SoundManager.PlayParentedSound (soundToPlay, gameObject);
		}
	
		protected void BlowUp ()
		{
				particles.enableEmission = false;
				// Emits a one-off burst of hitEmission particles, using the main system when no
				// hitParticles is set.
				if (hitParticles) {
						hitParticles.Emit (hitEmission);
				} else {
						particles.Emit (hitEmission);
				}
		
				rigidbody2D.velocity = Vector3.zero;
				ToggleMainComponents (false);
		}
	
		protected void ToggleMainComponents (bool value)
		{
				foreach (Transform child in transform) {
						// Only direct children are toggled, and those with a particle system stay
						// active so particles already emitted keep showing.
						if (!child.particleSystem) {
								child.gameObject.SetActive (value);
						}
				}
				collider2D.enabled = value;
		}
	
		public override void ResetForPool ()
		{
				CancelInvoke ();
				base.ResetForPool ();
		}
}
