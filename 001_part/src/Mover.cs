/*
 * Moves a 2D rigidbody in one of three ways. It flies straight at an enemy's attack target with
 * gravity off. It walks along a raycast surface direction while carried by the floor. Or it orbits
 * with a Roller platform. FixedUpdate first runs the launch after free movement, then the current
 * mode, the surface direction, queued forces and gravity messages, and it records wasGrounded
 * last. Forces and gravity scales passed in by callers are therefore applied on the next physics
 * step.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mover : MonoBehaviour
{
	public float freeMoveAcceleration;
	public float freeMoveMaxSpeed;
	public float walkMaxSpeed;
	public FloorDetector floorDetector;
	public LayerMask floorLayerMask;
	public bool rotateAmongFloorWhenWalking;
	
	public Transform FreeMoveTarget
	{
		// Null while not moving freely; otherwise the target enemy's AttackTarget.
		get { return freeMoveTarget ? freeMoveTarget.AttackTarget : null; }
	}

	public Transform Floor
	{
		get { return floorDetector.Floor; }
	}

	public Vector3? SurfaceDirection
	{
		get { return surfaceDirection.HasValue ? (Vector3)surfaceDirection.Value : (Vector3?)null; }
	}
	
	public bool MovingFreely
	{
		get { return freeMoveTarget; }
	}
	
	public bool Grounded
	{
		get { return floorDetector.Grounded; }
	}

	public bool Landed
	{
		// True when the detector reports grounded but did not at the end of the previous
		// FixedUpdate.
		get { return !wasGrounded && Grounded; }
	}
	
	public float airwalkModifier = 0.5f;

	public virtual bool MovingHorizontally
	{
		get
		{
			// On a rotating platform this means being above its centre while the player acts;
			// velocity is not checked there.
			if (rotatingPlatform)
			{
				return rotatingPlatform.transform.position.y < transform.position.y && InputManager.PlayerActing;
			}
			return !MovingFreely && Grounded && rigidbody2D.velocity.magnitude > .1f;
		}
	}

	public Transform RotatingPlatform
	{ get { return rotatingPlatform ? rotatingPlatform.transform : null; } }
	
	private bool NotOnRotatingPlatform
	{ get { return Grounded && Floor.parent != rotatingPlatform.transform; } }

	protected bool WalkingOnGround
	{
		get { return floorDetector.Grounded && surfaceDirection.HasValue; }
	}


	/// <summary>
	/// Only objects with a Ninja can detach. An attack in progress always detaches. Otherwise the
	/// body detaches once it has drifted at least 0.15 farther from the platform centre than it was
	/// on entry; for example, entering at 1.0 and now at 1.2 gives 0.2, which detaches.
	/// </summary>
	private bool ImDetachedNinja
	{
		get
		{
			var ninja = GetComponent<Ninja>();
			if (!ninja) return false;

			if (ninja.AttackInProgress) return true;
			var actualDistance = DistanceFromRotatingPlatform() - distanceFromRotatingPlatform;
			return actualDistance >= thresholdForCogDetach;
		}
	}

	private static float floorRayCastStep = 0.025f;
	private static float floorRayCastMaxRange = 0.25f;
	private float startGravity;
	private float freeMoveSpeed;
	private Enemy freeMoveTarget;
	private bool wasGrounded;
	private bool wasStillOnRotatingPlatform;
	private bool mouseDownWhenRotating;
	/// <summary>
	/// The floor's position on the last step; null after leaving the ground, so a later landing
	/// does not jump by the floor's travel in between.
	/// </summary>
	private Vector3? movingPlatformPreviousPosition;
	/// <summary>
	/// The last step direction toward the target; while it is set, a launch follows the target's
	/// death.
	/// </summary>
	private Vector3? freeMoveDirection;
	private Transform previousPlatform;
	protected Vector2? surfaceDirection;
	private Roller rotatingPlatform;
	private static float thresholdForCogDetach = .15f;
	/// <summary>
	/// EnterRotatingPlatform refuses this roller until it is cleared 0.5 s after being set.
	/// </summary>
	private Roller forbiddenRotatingPlatform;

	private List<Vector2> additionalForces;
	private float? gravityMessage;
	private float? distanceFromRotatingPlatform;
	private static float postFreeMoveForceRight = 20;
	private static float postFreeMoveForceUp = 20;
	public Vector3 freeMoveTargetOffset = Vector3.zero;
	
	private Vector3 FreeMoveTargetPosition { 
		get
		{
			var targetPosition = freeMoveTarget.AttackTarget.position + freeMoveTargetOffset;
			return new Vector3(targetPosition.x, targetPosition.y, 0f); 
		}
	}
	
	public bool CloseEnough
	{
		get
		{
			if (!freeMoveTarget) return false;
			return Vector3.Distance(transform.position, FreeMoveTargetPosition) < .5f;
		}
	}

	/// <summary>
	/// Set once input is seen released while on a platform and cleared on entry. A later press
	/// therefore sets mouseDownWhenRotating, which stays true until exit, while a press held since
	/// landing does not.
	/// </summary>
	bool playerWasntActing;

	protected virtual void Awake() 
	{ 
		startGravity = rigidbody2D.gravityScale;
		additionalForces = new List<Vector2>();
	}
	
	/// <summary>
	/// Input is polled every frame here; the same check in HandleRotatingPlatform runs only on
	/// physics steps.
	/// </summary>
	private void Update()
	{
		if (!rotatingPlatform) return;
		if (!InputManager.PlayerActing) playerWasntActing = true;
		if (playerWasntActing && InputManager.PlayerActing) mouseDownWhenRotating = true;
	}

	protected virtual void FixedUpdate() 
	{
		HandlePostFreeMovement();
		if (freeMoveTarget)
		{
			HandleMovingFreely();
		}
		else
		{
			HandleNonFreeMoving();
		}
		if (!Grounded) movingPlatformPreviousPosition = null;
		else CalculateSurfaceDirection();
		HandleAdditionalForces();
		HandleGravityMessages();
		DrawDebugVelocityLine();
		wasGrounded = Grounded;
	}

	private void DrawDebugVelocityLine()
	{
		var velocity = new Vector3(rigidbody2D.velocity.x, rigidbody2D.velocity.y);
		Debug.DrawLine(transform.position, transform.position + velocity, Color.red);
	}

	private void HandlePostFreeMovement()
	{
		// Runs only once the target reports Dead. It restores gravity and launches along the last
		// direction at 20 per axis, so (0.6,0.8) becomes velocity (12,16), then leaves free
		// movement.
		if (freeMoveDirection == null) return;
		if (!freeMoveTarget.Dead) return;
		ResetGravity();
		var postVelocity = new Vector2(freeMoveDirection.Value.x * postFreeMoveForceRight, freeMoveDirection.Value.y * postFreeMoveForceUp);
		rigidbody2D.velocity = postVelocity;
		freeMoveDirection = null;
		freeMoveTarget = null;
	}

	private void HandleGravityMessages()
	{
		if (gravityMessage == null) return;
		// Applied after the mode handlers set gravityScale to 0, so a message overrides them for
		// this step.
		rigidbody2D.gravityScale = gravityMessage.Value;
		gravityMessage = null;
	}

	protected virtual void HandleAdditionalForces()
	{
		// Each queued force is applied once and then dropped.
		if (additionalForces.Count < 1) return;
		foreach (var f in additionalForces)
		{
			rigidbody2D.AddForce(f);
		}
		additionalForces.Clear();
	}

	protected virtual void HandleMovingPlatform()
	{
		// Carries the body by the floor's displacement since the last step; on the first step on a
		// new floor it only records the position. A floor moving from x 2.0 to 2.1 shifts the body
		// 0.1 right.
		var currentPlatformPosition = floorDetector.Floor.position;
		if (previousPlatform != floorDetector.Floor) movingPlatformPreviousPosition = null;
		if (movingPlatformPreviousPosition != null)
		{
			var diff = currentPlatformPosition - movingPlatformPreviousPosition.Value;
			transform.position += diff;
		} 
		movingPlatformPreviousPosition = currentPlatformPosition;
		previousPlatform = floorDetector.Floor;
	}

	protected virtual void HandleNonFreeMoving() 
	{
		if (Grounded)
		{
			// Zero gravity keeps a grounded body from sliding; leaving the ground calls Stop,
			// which restores gravity and zeroes velocity.
			rigidbody2D.gravityScale = 0f;
			HandleMovingPlatform();
		}

		if (wasGrounded && !Grounded) Stop();

		HandleRotatingPlatform();
	}

	private void HandleRotatingPlatform()
	{
		if (!rotatingPlatform) return;
		if(playerWasntActing && InputManager.PlayerActing) mouseDownWhenRotating = true;
		Debug.DrawLine(transform.position, transform.position + (rotatingPlatform.transform.position - transform.position));
		var directionFromCenter = transform.position - rotatingPlatform.transform.position;
		// The Roller's rotation.z times the step time is used as an angle in degrees; 90 with a
		// 0.02 step turns 1.8 degrees. The offset from the centre is rotated by it, and the body
		// moves by the change.
		var stepAngle = rotatingPlatform.rotation.z * Time.fixedDeltaTime;
		var nextDirectionFromCenter = Quaternion.Euler(Vector3.forward * stepAngle) * directionFromCenter;
		var diff = nextDirectionFromCenter - directionFromCenter;
		transform.position += diff;
		rigidbody2D.gravityScale = 0f;
		// Becomes true on the first step without a fresh held press; the drop-off exit in
		// CheckIfStillOnRotatingPlatform requires it.
		if (!wasStillOnRotatingPlatform && !WalkingAfterCogTouchDown)
			wasStillOnRotatingPlatform = true;
		if (ImDetachedNinja) ExitFromRotatingPlatform();
	}

	private bool WalkingAfterCogTouchDown
	{
		get { return mouseDownWhenRotating && InputManager.PlayerActing; }
	}

	public void ExitFromRotatingPlatform()
	{
		if (rotatingPlatform)
		{
			// Below the centre, re-entry is refused for 0.5 s, since CogTrigger asks to enter on
			// every step while overlapping.
			if (rotatingPlatform.transform.position.y > transform.position.y)
			{
				ForbidCurrentRotatingPlatform();
			}
		}
		mouseDownWhenRotating = false;
		ResetGravity();
		rotatingPlatform = null;
	}

	private void HandleMovingFreely()
	{
		// Velocity is zeroed and the transform is moved directly, so freeMoveSpeed is a distance
		// per step. With acceleration 10, a 0.02 step and a 0.5 cap, the speed goes 0.2, 0.4, 0.6,
		// then is clamped to 0.5.
		rigidbody2D.velocity = Vector2.zero;

		if(freeMoveSpeed < freeMoveMaxSpeed)
			freeMoveSpeed += freeMoveAcceleration * Time.fixedDeltaTime;
		else freeMoveSpeed = freeMoveMaxSpeed;

		var position = FreeMoveTargetPosition;
		
		var direction = (position - transform.position).normalized;
		transform.position += direction * freeMoveSpeed;
		Debug.DrawLine(transform.position, position);
		freeMoveDirection = direction;
	}
	
	public void Move(Enemy target)
	{
		// Retargeting while already flying keeps the current speed; only a new flight starts from
		// zero.
		if (!freeMoveTarget) freeMoveSpeed = 0f;
		freeMoveTarget = target;
		rigidbody2D.gravityScale = 0f;
	}

	public virtual void MoveHorizontally(float direction)
	{
		// Nonzero input is swallowed while the body hangs under a cog it has not pressed to leave.
		var stillOnRotatingPlatform = CheckIfStillOnRotatingPlatform(direction);
		if (direction != 0f && stillOnRotatingPlatform) {
			return;
		}
		if (floorDetector.Grounded && surfaceDirection != null)
			MoveHorizontallyOnGround(direction);
		else
			MoveHorizontallyOnAir(direction);
	}

	private void ForbidCurrentRotatingPlatform()
	{
		forbiddenRotatingPlatform = rotatingPlatform;
		CancelInvoke("ResetForbiddenRotatingPlatform");
		Invoke("ResetForbiddenRotatingPlatform", .5f);
	}

	private void ResetForbiddenRotatingPlatform()
	{
		forbiddenRotatingPlatform = null;
	}

	protected virtual void MoveHorizontallyOnGround(float direction)
	{
		// The surface direction is flipped to point rightward, so positive input always moves
		// right. (-0.8,-0.6) becomes (0.8,0.6), and input -1 with walkMaxSpeed 5 gives velocity
		// (-4,-3).
		var dir = surfaceDirection.Value;
		if (dir.x < 0f) dir *= -1f;
		rigidbody2D.velocity = direction * walkMaxSpeed * dir;
		if (rotateAmongFloorWhenWalking) HandleRotatingAlongSurface();
	}

	protected virtual void MoveHorizontallyOnAir(float direction)
	{
		var velocity = HorizontalAirVelocity(direction);
		rigidbody2D.velocity = new Vector2(velocity, rigidbody2D.velocity.y);
	}

	private float HorizontalAirVelocity(float direction)
	{
		// No input within walk speed stops the body. The same sign keeps faster momentum, or else
		// uses walk speed. Otherwise input is added, so velocity 8 with walkMaxSpeed 5 and input
		// -1 gives 3.
		if (direction == 0f && Mathf.Abs(rigidbody2D.velocity.x) <= walkMaxSpeed) return 0f;

		if (Mathf.Sign(rigidbody2D.velocity.x) == Mathf.Sign(direction)) {
			// if we're going faster than max speed, don't change velocity.
			if (Mathf.Abs(rigidbody2D.velocity.x) > walkMaxSpeed) return rigidbody2D.velocity.x;
			// otherwise, go at max speed only
			return direction * walkMaxSpeed;
		}

		return rigidbody2D.velocity.x + direction * walkMaxSpeed;
	}

	private bool CheckIfStillOnRotatingPlatform(float direction)
	{
		// True only when attached without a fresh press and the centre is above the body.
		if (rotatingPlatform && !mouseDownWhenRotating)
		{
			if (rotatingPlatform.transform.position.y > transform.position.y) return true;
		}

		if (!rotatingPlatform || !WalkingAfterCogTouchDown) return false;
		// With a fresh press held after settling, and the floor detector at or below the centre,
		// the body is pushed down with 100, blocked from re-entry and released.
		if (floorDetector.transform.position.y <= rotatingPlatform.transform.position.y && wasStillOnRotatingPlatform)
		{
			ForbidCurrentRotatingPlatform();
			AddAdditionalForce(-Vector2.up * 100f);
			ExitFromRotatingPlatform();
			return false;
		}
		return false;
	}

	private void HandleRotatingAlongSurface()
	{
		if (rigidbody2D.velocity.magnitude <= 0f) return;
		// Aligns the right axis with velocity, then flips 180 degrees about x if that left up
		// pointing downward.
		transform.right = rigidbody2D.velocity;
		if (transform.up.y < 0f) transform.Rotate(Vector3.right * 180f);
	}
	
	protected virtual void CalculateSurfaceDirection()
	{
		Vector2? firstHit = null;
		// Casts downward rays from x offsets -0.025 to 0.25 in 0.025 steps until one hits the
		// current floor. The second ray is two steps right of the hit, since i has already
		// advanced: a hit at -0.025 pairs with 0.025. A miss on either ray keeps the previous
		// direction.
		var i = -floorRayCastStep;
		while (firstHit == null && i <= floorRayCastMaxRange) {
			firstHit = HitPoint(Vector3.right * i);
			i += floorRayCastStep;
		}
		if (firstHit == null) return;
		var nextHit = HitPoint(Vector3.right * (i + floorRayCastStep));
		if (nextHit != null) surfaceDirection = (nextHit.Value - firstHit.Value).normalized;
	}
	
	private void CalculateSurfaceDirectionForBox(BoxCollider2D box)
	{
		
	}

	private Vector2? HitPoint(Vector3 startOffset)
	{
		// Counts only hits on the detected floor or on the transform
		// Helpers.GetParentWithRigidbody2D returns for it.
		var hit = Physics2D.Raycast(transform.position + startOffset, -Vector2.up, 20f, floorLayerMask);
		if (hit)
		{
			if (hit.transform == floorDetector.Floor || hit.transform == Helpers.GetParentWithRigidbody2D(floorDetector.Floor))
				return hit.point;
		}
		return null;
	}
	
	public void ResetMover()
	{
		Stop();
		floorDetector.ResetFloor();
		wasGrounded = false;
		freeMoveTarget = null;
	}

	public virtual void Stop()
	{
		freeMoveDirection = null;
		freeMoveTarget = null;
		freeMoveSpeed = 0f;
		rigidbody2D.gravityScale = startGravity;
		rigidbody2D.velocity = Vector2.zero;
	}
	
	public void StopFreeMoving()
	{
		freeMoveDirection = null;
	}

	public void AddAdditionalForce(Vector2 force)
	{
		additionalForces.Add(force);
	}

	public void GravityMessage(float gravity)
	{
		gravityMessage = gravity;
	}

	public void ResetGravity()
	{
		rigidbody2D.gravityScale = startGravity;
	}

	public void EnterRotatingPlatform(Roller roller)
	{
		// Zeroes velocity and gravity, and records the entry distance that ImDetachedNinja
		// compares against.
		if (roller == rotatingPlatform || roller == forbiddenRotatingPlatform) return;
		wasStillOnRotatingPlatform = false;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.gravityScale = 0f;
		rotatingPlatform = roller;
		// Forces a fresh release before a press counts as walking off.
		playerWasntActing = false;
		distanceFromRotatingPlatform = DistanceFromRotatingPlatform();
	}

	private float DistanceFromRotatingPlatform()
	{
		return Vector3.Distance(rotatingPlatform.transform.position, transform.position);
	}

	public void ChangeGravityScale(float value)
	{
		// Changes only the stored value; the rigidbody takes it at the next ResetGravity or Stop.
		startGravity = value;
	}
}
