/*
 * Grows this object's scale from its starting scale along a curve, then disables itself. Reset
 * restarts the curve forward and can be called to replay it.
 */
using UnityEngine;

public class IntroScale : MonoBehaviour {
	public CurveTicker curve;

	protected Vector3 startScale;

	public Vector3 StartScale {
		get {
			return startScale;
		}
	}
	
	void Awake() {
		startScale = transform.localScale;
		Reset ();
	}

	protected virtual void FixedUpdate() {
		// The scale each step is the starting scale times the curve value, so a value of 0.5 gives
		// half size.
		transform.localScale = startScale * curve.Value;		
		curve.Tick();

		if (curve.Off) {
			if (curve.MotionDirection == CurveTicker.Direction.forward) {
				// A finished forward run lands exactly on the starting scale.
				transform.localScale = startScale;
			}

			enabled = false;
		}
	}

	public void Reset() {
		curve.SetDirection(CurveTicker.Direction.forward);
		curve.ResetMotion();
		transform.localScale = startScale * curve.Value;
		enabled = true;
	}
}
