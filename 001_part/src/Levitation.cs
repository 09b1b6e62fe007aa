/*
 * Slows the ninja's fall while he is airborne. When he starts falling, Activate is scheduled after
 * activationTime, or after attackActivationTime if he rose after at least requiredAirTime in the
 * air. Once active, each fixed step pulls his vertical velocity toward targetSpeed, with the wings
 * shown. Landing or attacking deactivates it and cancels a pending activation.
 */
using UnityEngine;

public class Levitation : MonoBehaviour
{
		public float activationTime;
		public float lerpSpeed;
		public float targetSpeed;
		public float attackActivationTime;
		// Ninja spends this amount of time after getting up force in order to activate the attack
		public float requiredAirTime;

		bool activated;
		public Animator wingsAnimator;

		Ninja ninja;
		float previousYSpeed;
		float timeWhenGrounded;
		bool gotUpForce;

		void Start ()
		{
				GameObject player = GameObject.FindGameObjectWithTag ("Player"); 
				ninja = player.GetComponent<Ninja> ();
				GetComponent<FollowTarget> ().target = ninja.transform;
		}

		bool StartedFalling {
				get {
						// True at the top of an arc, and also on leaving the ground, because
						// previousYSpeed is reset to 0 on deactivation and updated only while
						// airborne.
						return previousYSpeed >= 0 && ninja.rigidbody2D.velocity.y < 0;
				}
		}

		bool EnoughAirTime {
				get {
						return Time.timeSinceLevelLoad - timeWhenGrounded >= requiredAirTime;
				}
		}

		void FixedUpdate ()
		{
				if (ninja.Grounded) {
						timeWhenGrounded = Time.timeSinceLevelLoad;
				}
				
				if (activated) {
						HandleLevitation ();
				}
		
				// Check if the ninja got upward velocity
				if (!ninja.Grounded) {
						if (ninja.rigidbody2D.velocity.y > 0 && EnoughAirTime) {
								gotUpForce = true;
						}
				}
		
				if (ninja.Grounded || ninja.AttackInProgress) {
						Deactivate ();
				} else if (StartedFalling) {
						if (gotUpForce) {
								Invoke ("Activate", attackActivationTime);
						} else {
								Invoke ("Activate", activationTime);
						}
				}

				if (!ninja.Grounded) {
						previousYSpeed = ninja.rigidbody2D.velocity.y;
				}
		}

		void HandleLevitation ()
		{
				// Mathf.Lerp closes the fraction fixedDeltaTime × lerpSpeed of the gap each step.
				// For example, y −10 toward −2 with 0.02 × 5 = 0.1 gives −9.2.
				float speed = Mathf.Lerp (ninja.rigidbody2D.velocity.y, targetSpeed, Time.fixedDeltaTime * lerpSpeed);
				SetVelocity (speed);
		}

		void SetVelocity (float value)
		{
				ninja.rigidbody2D.velocity = new Vector2 (ninja.rigidbody2D.velocity.x, value);
		}

		void Activate ()
		{
				activated = true;
				wingsAnimator.SetBool ("Active", true);
		}

		void Deactivate ()
		{
				previousYSpeed = 0;
				gotUpForce = false;
				activated = false;
				CancelInvoke ("Activate"); 
				wingsAnimator.SetBool ("Active", false);
		}
}
