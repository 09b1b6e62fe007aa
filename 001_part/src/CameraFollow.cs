/*
 * Keeps the camera on a target transform each physics step. It smooths y, and x when springing,
 * with SmoothDamp, and leads the target by a share of its Rigidbody2D velocity. FixedUpdate runs
 * one mode per step: nothing without a target, the exit sequence once ActivateExitCamera is
 * called, a curve-driven bump after ApplyHitEffect, and otherwise normal follow plus any shake.
 * Awake stores the tuning values that Reset restores, and both snap the camera above the
 * Player-tagged object; ChangeTarget swaps what is followed.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public float yOffset = 2;
	/// <summary>
	/// Turns the target's vertical velocity into a lead: falling at -10 with 0.2 aims the camera 2
	/// units lower.
	/// </summary>
	public float ySpring = 0.2f;
	public float yFollowSmoothTime = 0.2f;
	/// <summary>
	/// Rate at which a changed yFollowSmoothTime eases back to the value stored in Awake.
	/// </summary>
	public float ySmoothReturnSpeed = 1;

	public float xSpring = 0.2f;
	public float xFollowSmoothTime = 0.2f;

	public float exitXLerpSpeed = 4;
	private float cameraZoomReturnSpeed = 2;
	/// <summary>
	/// Vertical offset over time during the exit sequence.
	/// </summary>
	public CurveTicker exitYMotion;

	public CurveTicker hitEffectMotion;

	private Transform player;

	/// <summary>
	/// Shake strength is multiplied by this once per physics step while shaking.
	/// </summary>
	public float shakeMultiplier;

	/// <summary>
	/// SmoothDamp velocity state, which must persist between steps for the smoothing to stay
	/// continuous.
	/// </summary>
	private float yVelocity;
	private float xVelocity;

	float startYFollowSmoothTime;
	float startYOffset;

	float shakeAmount = 0;
	
	float startXSpring;
	float startXFollowSmoothTime;

	/// <summary>
	/// When false, the camera's x copies the target's x with no smoothing or lead.
	/// </summary>
	bool useXSPring;

	bool exit;

	/// <summary>
	/// Camera position frozen by ApplyHitEffect; null means no hit effect is running.
	/// </summary>
	Vector3? hitEffectPosition;

	// Use this for initialization
	void Awake () {
		startYFollowSmoothTime = yFollowSmoothTime;
		startYOffset = yOffset;

		startXSpring = xSpring;
		startXFollowSmoothTime = xFollowSmoothTime;

		// A Player-tagged object must exist when this runs; the camera keeps its own z.
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		transform.position = new Vector3(player.position.x, player.position.y + yOffset, transform.position.z);
	}
	
	public void Reset () {
		xSpring = startXSpring;
		xFollowSmoothTime = startXFollowSmoothTime;

		yFollowSmoothTime = startYFollowSmoothTime;
		yOffset = startYOffset;
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		transform.position = new Vector3(player.position.x, player.position.y + yOffset, transform.position.z);
		
		// Follow goes back to copying x until ChangeTarget turns springing on again.
		useXSPring = false;
	}

	public void ActivateExitCamera() {
		exit = true;
	}

	void FixedUpdate () {

		// Unity's bool test on Transform is also false for a destroyed target, so following simply
		// pauses.
		if (!player) {
			return;
		}

		if (exit) {
			HandleExitCamera();
			return;
		}

		if (HandleHitEffect()) {
			return;
		}

		ReturnYSmoothTime();

		float x = player.position.x;
		if (useXSPring) {
			float targetX = player.position.x + XSpringAmount();
			x = Mathf.SmoothDamp(transform.position.x, targetX, ref xVelocity, xFollowSmoothTime);
		}

		float targetY = player.position.y + yOffset + YSpringAmount();
		float y = Mathf.SmoothDamp(transform.position.y, targetY, ref yVelocity, yFollowSmoothTime);

		transform.position = new Vector3(x, y, transform.position.z);

		// The shake offset stays in transform.position, so the next step's smoothing starts from
		// the shaken spot.
		HandleShake();
	}

	bool HandleHitEffect() {
		if (hitEffectPosition == null) {
			return false;
		}

		// The camera holds the frozen position and only moves vertically by the curve's value.
		transform.position = hitEffectPosition.Value + (hitEffectMotion.Value * Vector3.up);

		// Off is checked before Tick, so the step that finds the curve finished still places the
		// camera, and the next step resumes following.
		if (hitEffectMotion.Off) {
			hitEffectPosition = null;
		}

		hitEffectMotion.Tick();

		return true;
	}

	void HandleExitCamera() {
		// Zoom eases toward an orthographic size of 8 by a fraction of cameraZoomReturnSpeed times
		// the fixed step.
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 8, cameraZoomReturnSpeed * Time.fixedDeltaTime);
		Vector3 target = new Vector3(player.position.x, player.position.y + exitYMotion.Value, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, target, exitXLerpSpeed * Time.fixedDeltaTime);

		exitYMotion.Tick();
		if (exitYMotion.Off) {
			// Disabling stops FixedUpdate, so the camera stays where the exit motion left it.
			enabled = false;
		}
	}

	public void ApplyHitEffect() {
		hitEffectPosition = transform.position;
		hitEffectMotion.ResetMotion();
	}

	void HandleShake() {
		if (shakeAmount == 0) {
			return;
		}

		Vector3 shake = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
		transform.position = transform.position + shake;

		// Decay is geometric: 0.5 with a multiplier of 0.9 gives 0.45, then 0.405, until StopShake
		// sets it to zero.
		shakeAmount *= shakeMultiplier;
	}

	void ReturnYSmoothTime () {
		if (yFollowSmoothTime == startYFollowSmoothTime) {
			return;
		}

		// Example: start 0.2, current 1, speed 1 and step 0.02 give 1 + (0.2 - 1) * 0.02 = 0.984;
		// within 0.05 it snaps to the start value.
		yFollowSmoothTime = Mathf.Lerp(yFollowSmoothTime, startYFollowSmoothTime, ySmoothReturnSpeed * Time.fixedDeltaTime);
		if (Mathf.Abs(yFollowSmoothTime - startYFollowSmoothTime) < 0.05f) {
			yFollowSmoothTime = startYFollowSmoothTime;
		}
	}

	/// <summary>
	/// The bool only sets useXSPring; the parameter shadows the xSpring field, so the spring
	/// strength is untouched.
	/// </summary>
	public void ChangeTarget (Transform target, bool xSpring = true) {
		useXSPring = xSpring;
		player = target;
	}

	float YSpringAmount() {
		// Targets without a Rigidbody2D give no lead.
		if (!player || !player.rigidbody2D) {
			return 0;
		}

		float playerVelocity = player.rigidbody2D.velocity.y;
		return playerVelocity * ySpring;
	}

	float XSpringAmount() {
		if (!player || !player.rigidbody2D) {
			return 0;
		}
		
		float playerVelocity = player.rigidbody2D.velocity.x;
		return playerVelocity * xSpring;
	}

	public void Shake(float amount, float duration) {
		shakeAmount = amount;
		// StopShake ends the shake after duration seconds, however far the multiplier has already
		// decayed it.
		Invoke("StopShake", duration);
	}

	void StopShake() {
		shakeAmount = 0;
	}
}
