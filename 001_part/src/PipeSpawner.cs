/*
 * An animator spawner whose pipe pushes each spawn along its up axis with pipeForce, turned to
 * face left or right by the sign of the spawner's right axis. It fires the Spawn At Start trigger
 * once when the ninja is both in an area and within range. It also remembers that it did so, so a
 * checkpoint reset arms it again.
 */
using UnityEngine;

public class PipeSpawner : AnimatorSpawner
{
	public float pipeForce;
	public bool fastSpawn;

	protected override bool NinjaInArea 
	{
		get
		{
			// Unlike the base rule, no too-close check is made, and having no areas counts as
			// being in an area.
			if (controlAreas.Length < 1)
				return true;
			return NinjaReallyInControlArea;
		}
	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (spawnAtStart && NinjaInArea && NinjaCloseEnoughForSpawning)
		{
			spawnedAtStart = true;
			animator.SetTrigger("Spawn At Start");
			spawnAtStart = false;
		}
	}

	public override void InitiateSpawning ()
	{
		base.InitiateSpawning ();
		// base.NinjaInArea is Spawner's rule, which includes the too-close check.
		if (fastSpawn && base.NinjaInArea)
		{
			animator.SetTrigger("Spawn At Start");
		}
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		bool right = transform.right.x >= 0;
		enemy.transform.rotation = Helpers.LookRotation(Vector3.up, right);
		enemy.rigidbody2D.AddImpulseForce(transform.up * pipeForce);
		return enemy;
	}

	[Signal]
	void Activate()
	{
		activated = true;
	}

	[Signal]
	void Deactivate()
	{
		activated = false;
	}

	public void SetSpawnLock(bool value)
	{
		animator.SetBool("Spawn Lock", value);
	}

	bool spawnedAtStart;
	public override void ResetForCheckpoint ()
	{
		if (spawnedAtStart)
		{
			spawnAtStart = true;
		}
		base.ResetForCheckpoint ();
	}
}
