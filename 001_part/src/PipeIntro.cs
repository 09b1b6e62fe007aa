/*
 * Runs an entry sequence. Reset switches off the collider, Mover and floor detector, squashes the
 * scale by introXScale and introYScale, and restarts the timer. Each fixed step then eases the
 * scale back toward the scale captured in Awake. When the timer finishes, the step snaps the
 * scale, switches the items back on and disables this component.
 */
using UnityEngine;

public class PipeIntro : MonoBehaviour 
{
	public float launchForce;
	private Vector3 startScale;
	private Timer activationTimer;
	static float activationDelay = 0.2f;
	static float scaleReturnSpeed = 10;
	public RotateBottomToVelocity rotateBottomToVelocity;
	public float additionalDelay;
	public float introXScale = 0.7f;
	public float introYScale = 0.9f;
	private FloorDetector floorDetector;

	void Awake()
	{
		floorDetector = GetComponentInChildren<FloorDetector>();
		startScale = transform.localScale;
		// The delay is the shared 0.2 seconds plus additionalDelay.
		activationTimer = new Timer(activationDelay + additionalDelay, false);
	}

	void FixedUpdate()
	{
		HandleLaunch();
	}

	void HandleLaunch()
	{
		// Example: factor 10 times a 0.02 step is 0.2, so each step closes a fifth of the
		// remaining gap.
		transform.localScale = Vector3.Lerp(transform.localScale, startScale, scaleReturnSpeed * Time.fixedDeltaTime);

		if (activationTimer.FixedTick())
		{
			transform.localScale = startScale;
			ToggleDelayItems(true);
			enabled = false;
		}
	}

	protected virtual void ToggleDelayItems(bool activated)
	{
		collider2D.enabled = activated;
		GetComponent<Mover>().enabled = activated;
		floorDetector.gameObject.SetActive(activated);
	}

	public void Reset()
	{
		ToggleDelayItems(false);
		transform.localScale = new Vector3(transform.localScale.x * introXScale, transform.localScale.y * introYScale, transform.localScale.z);
		activationTimer = new Timer(activationDelay + additionalDelay, false);
		rotateBottomToVelocity.Reset();
		enabled = true;
	}
}
