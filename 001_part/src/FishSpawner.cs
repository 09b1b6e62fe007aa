/*
 * Spawns fish that get an impulse along the spawner's right axis and can splash on spawn. Timer
 * spawning can be switched off, leaving only explicit Spawn calls such as the connected chain.
 * FishWasteReaction splashes at the given position and, after delayForConnectedSpawn, makes each
 * connected spawner spawn one fish. Splash plays its sound and particles only for positions near
 * the screen.
 */
using System;
using UnityEngine;

public class FishSpawner : Spawner 
{
	public FishSpawner[] connectedSpawners;
	public float delayForConnectedSpawn;
	public bool dontSpawnWithTimer;
	public float jumpForce;
	public float forceRandomization;
	public ParticleSystem splashParticles;
	public int minParticles;
	public int maxParticles;
	public string splashSound;
	public float distanceForActivation = 30;
	public bool splashOnSpawn = true;

	public override void Start ()
	{
		// Set before base.Start so every later distance check uses the inspector value.
		activationDistance = distanceForActivation;
		base.Start ();
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		Fish fish = enemy.GetComponent<Fish>();
		fish.transform.rotation = transform.rotation;
		// Example: jumpForce 10 with forceRandomization 2 gives a force from 8 to 12.
		float force = jumpForce + UnityEngine.Random.Range (-forceRandomization, forceRandomization);
		fish.rigidbody2D.AddImpulseForce(force * fish.transform.right);
		fish.fishSpawner = this;
		if (splashOnSpawn)
			Splash(fish.transform.position);
		return enemy;
	}

	protected override void HandleSpawning ()
	{
		if (dontSpawnWithTimer)
			return;
		base.HandleSpawning ();
	}

	public override void OnDrawGizmos ()
	{
		Gizmos.color = Color.magenta;
		// These two lines draw an arrowhead along transform.right, the launch direction.
		Gizmos.DrawLine (transform.position + transform.up + transform.right, transform.position + transform.right * 2);
		Gizmos.DrawLine (transform.position - transform.up + transform.right, transform.position + transform.right * 2);
		base.OnDrawGizmos ();
	}

	public void Splash(Vector3 position)
	{
		if (!Helpers.PositionInScreen (position, 3))
			return;
		SoundManager.PlayParentedSound (splashSound, splashParticles.gameObject);
		splashParticles.transform.position = position;
		// The int overload excludes the maximum, so min 3 and max 6 emit 3 to 5 particles.
		splashParticles.Emit(UnityEngine.Random.Range(minParticles, maxParticles));
	}

	public void FishWasteReaction(Vector3 position)
	{
		if (connectedSpawners != null)
			Invoke("ConnectedSpawn", delayForConnectedSpawn);
		Splash (position);
	}

	void ConnectedSpawn()
	{
		for (int i = 0; i < connectedSpawners.Length; i++)
		{
			connectedSpawners[i].Spawn();
		}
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
}
