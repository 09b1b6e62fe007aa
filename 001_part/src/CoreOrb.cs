/*
 * A boss core that spins in place until the player first attacks. It then alternates between
 * aiming and shooting phases on timers, with its lasers off while aiming and on while shooting.
 * Aiming turns it so that its lasers lie across the line to the player. Death stops the cycle,
 * hides the aim visuals and fires the death signals after deathDelay.
 */
using UnityEngine;

public class CoreOrb : MonoBehaviour 
{
	public string songEvent;
	public GameObject heightChangers;
	public GameObject[] aimVisuals;
	public Animator[] onOffLaserAnimators;
	
	public float introSpeed;
	public float rotationSpeed = 1;
	public float aimTime = 1;
	public float shootTime = 2;
	public Signal[] deathSignals;
	public float deathDelay = 1;
	
	private Ninja ninja;
	private Mode mode = Mode.intro;

	void Awake()
	{
		// Reset here because every Awake runs before the MuroShell Starts, so the shells of this
		// scene are counted from zero.
		MuroShell.count = 0;
	}
	
	void Start()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	void FixedUpdate()
	{
		if(mode == Mode.intro)
		   HandleIntro();
		else if(mode == Mode.aiming)
		   HandleAiming();
	}
	
	private void HandleIntro()
	{
		transform.Rotate(Vector3.forward * introSpeed * Time.fixedDeltaTime);
		
		if(ninja.AttackInProgress)
		{
			// The song is skipped when PersistingManager.PreviousLevel equals the current level
			// index.
			if(PersistingManager.PreviousLevel != Application.loadedLevel)
			   SoundManager.PlaySound(songEvent);			
			
			StartAiming();
		}
	}
	
	private void ToggleLasers(bool value)
	{
		for(int i = 0; i < onOffLaserAnimators.Length; i++)
		{
			onOffLaserAnimators[i].SetBool("On", value);
		}
	}
	
	private void StartAiming()
	{
		mode = Mode.aiming;
		// StartAiming and StartShooting schedule each other, so the cycle keeps running until Die
		// cancels it.
		Invoke("StartShooting", aimTime);
		ToggleLasers(false);
	}
	
	private void StartShooting()
	{
		mode = Mode.shooting;
		ToggleLasers(true);
		Invoke("StartAiming", shootTime);
	}
	
	private void HandleAiming()
	{
		Vector3 direction = (ninja.transform.position - transform.position).normalized;
		// Rotates the direction by 90 degrees: a direction of (1,0) toward the player gives (0,1).
		Vector3 perpendicularDirection = new Vector3(-direction.y, direction.x);		
		
		Quaternion targetRotation = Helpers.LookRotation(perpendicularDirection, true);
		Quaternion reverseTargetRotation = Helpers.LookRotation(-perpendicularDirection, true);
		
		float angle1 = Mathf.DeltaAngle(transform.eulerAngles.z, targetRotation.eulerAngles.z);
		float angle2 = Mathf.DeltaAngle(transform.eulerAngles.z, reverseTargetRotation.eulerAngles.z);
		
		// Either of the two opposite rotations works, so the one that needs the smaller turn is
		// taken.
		bool useFirstAngle = Mathf.Abs(angle1) < Mathf.Abs(angle2);
		Quaternion chosenRotation = useFirstAngle ? targetRotation : reverseTargetRotation;
		
		transform.rotation = Quaternion.Lerp(transform.rotation, chosenRotation, rotationSpeed * Time.fixedDeltaTime);
	}
	
	public void Die()
	{
		CancelInvoke();
		ToggleLasers(false);
		mode = Mode.dead;
	
		for(int i = 0; i < aimVisuals.Length; i++)
		{
			aimVisuals[i].SetActive(false);
		}
		
		Invoke("ActivateDelayedDeathEffects", deathDelay);
		
		heightChangers.SetActive(false);
	}
	
	private void ActivateDelayedDeathEffects()
	{
		for(int i = 0; i < deathSignals.Length; i++)
		{
			deathSignals[i].Invoke();
		}
	}
	
	public enum Mode
	{
		aiming,
		shooting,
		dead,
		intro
	}
}
