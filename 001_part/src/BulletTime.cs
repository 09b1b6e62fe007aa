/*
 * Slows game time along the timeMotion curve when the player comes within distanceForActivation of
 * a new attack target, then eases it back to 1. Each fixed step fades the overlays and sets the
 * sound pitch from the time scale. While the scale is not 1, HandleTimeChange runs the curve
 * forward, flips it back once it ends and restores normal time when the backward run ends. A
 * second new target during slow motion restarts the forward run and holds the slowdown for
 * comboPenaltyTime.
 */
using UnityEngine;
using Fabric;

public class BulletTime : MonoBehaviour
{
		Ninja ninja;

		public float distanceForActivation;

		public float overlayAlphaMultiplier;
		public float comboPenaltyTime;
		Transform attackTarget;
		Fabric.GroupComponent soundEffects;

		public string soundEffectObjectName;
		public CurveTicker timeMotion;

		public Renderer[] overlays;

		bool PenaltyActive {
				get { 
						return penaltyTimer != -1.0f;
				}
		}

		/// <summary>
		/// Stores each target it accepts, so a target never triggers twice. In the step that starts
		/// slow motion, the call inside HandleTimeChange therefore returns false and sets no
		/// penalty.
		/// </summary>
		bool CheckAttackStart ()
		{
				if (!ninja.AttackTarget || ninja.AttackTarget == attackTarget) {
						return false;
				}

				if (Vector3.Distance (ninja.transform.position, ninja.AttackTarget.position) <= distanceForActivation) {
						attackTarget = ninja.AttackTarget;
						return true;
				}

				return false;
		}

		void Start ()
		{
				ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
				SetTime (1.0f);
				soundEffects = EventManager.Instance.transform.FindChild (soundEffectObjectName).GetComponent<GroupComponent> ();
		}

		/// <summary>
		/// -1 means no penalty. Any other value counts down, and while it lasts the finished
		/// forward curve is not flipped back.
		/// </summary>
		private float penaltyTimer = -1;
		void FixedUpdate ()
		{
				HandleOverlay ();
				HandlePenaltyTime ();
				HandleSounds ();
		
				if (Time.timeScale == 1 && CheckAttackStart ()) {
						timeMotion.SetDirection (CurveTicker.Direction.forward);
						HandleTimeChange ();
				}
		
				if (Time.timeScale != 1) {
						HandleTimeChange ();
				}
		}

		private void HandleSounds ()
		{
				soundEffects.Pitch = Time.timeScale;
		}

		void HandlePenaltyTime ()
		{
				if (penaltyTimer == -1) {
						return;
				}
				penaltyTimer -= DeltaTimer.RealDeltaTime;
				if (penaltyTimer <= 0) {
						penaltyTimer = -1;
				}
		}

		void HandleOverlay ()
		{
				if (overlays == null) {
						return;
				}
	
				transform.position = (Camera.main.transform.position + Camera.main.transform.forward * 2);
		
				for (int i = 0; i < overlays.Length; i++) {
						Renderer o = overlays [i];
						// Alpha rises as time slows: timeScale 0.25 with a multiplier of 0.8 gives
						// 0.6, and at normal speed it is 0.
						o.material.color = new Color (o.material.color.r, o.material.color.g, o.material.color.b, (1.0f - Time.timeScale) * overlayAlphaMultiplier);
				}
		}

		void HandleTimeChange ()
		{
				if (CheckAttackStart ()) {
						timeMotion.SetDirection (CurveTicker.Direction.forward);
						penaltyTimer = comboPenaltyTime;
				}
		
				SetTime (timeMotion.Value);
				timeMotion.Tick ();
		
				if (timeMotion.MotionDirection == CurveTicker.Direction.forward && timeMotion.Off && !PenaltyActive) {
						timeMotion.FlipDirection ();
						timeMotion.Tick ();
				} else if (timeMotion.MotionDirection == CurveTicker.Direction.backward && timeMotion.Off) {
						SetTime (1.0f);
				}
		}

		void SetTime (float value)
		{
				Time.timeScale = value;
				// Keeps 50 physics steps per real second: at timeScale 0.5 the fixed step becomes
				// 0.01 scaled seconds.
				Time.fixedDeltaTime = value * 0.02f;
		}
}
