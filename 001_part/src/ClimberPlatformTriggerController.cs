/*
 * Enables the target collider only while the platform's motion time is nonzero.
 */
using UnityEngine;

public class ClimberPlatformTriggerController : MonoBehaviour
{
	public PlatformMover platformMover;
	public Collider2D targetCollider;
	
	void FixedUpdate () {
		targetCollider.enabled = platformMover.motion.MotionTime != 0;
	}
}
