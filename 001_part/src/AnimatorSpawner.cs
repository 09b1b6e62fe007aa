using UnityEngine;

//this class exists to differentiate between spawners that are equipped with particle emitters instead of an animation when stuff spawns

public class AnimatorSpawner : Spawner
{
	public Animator animator;

	public override void Start ()
	{
		if (!animator)
			animator = transform.parent.GetComponentInChildren<Animator>();
		// Cleared before base.Start so no spawn animation is left running from a previous state.
		animator.SetBool ("Spawning", false);
		base.Start ();
	}

	public override void FixedUpdate ()
	{
		// Reset every step so "Spawning" only stays true during the step it was set.
		animator.SetBool("Spawning", false);
		base.FixedUpdate ();
	}

	/// <summary>
	/// Only starts the animation; the actual spawn comes later, through Spawn being called from
	/// elsewhere.
	/// </summary>
	public override void InitiateSpawning ()
	{
		animator.SetBool ("Spawning", true);
	}

	public override Enemy Spawn ()
	{
		if (oneShot)
		{
			animator.SetBool("Spawning", false);
		}
		return base.Spawn ();
	}
}
