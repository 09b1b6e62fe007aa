/*
 * Spawns a footstep sound prefab at a fixed interval while the Mover is grounded and moving faster
 * than 0.1.
 */
using UnityEngine;

public class FootstepsSound : MonoBehaviour
{
	public Transform footStepsSound;
	public float interval;
	Mover mover;
	Timer intervalTimer;
	
	void Start()
	{
		mover = GetComponent<Mover>();
	}
	
	void FixedUpdate()
	{
		if(!mover.Grounded || rigidbody2D.velocity.magnitude <= 0.1f)
		{
			// Dropping the timer makes the interval start over on the next step.
			intervalTimer = null;
			return;
		}
		
		if(intervalTimer == null)
			intervalTimer = new Timer(interval, true);
		
		if(intervalTimer.FixedTick())
			PlayFootsteps();
	}
	
	void PlayFootsteps()
	{
		Instantiate(footStepsSound);
	}
}
