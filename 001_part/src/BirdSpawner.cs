/*
 * Spawns pooled birds and sets each one up before it runs. It passes on this spawner's movement
 * points and shoot interval, copies the model and head rotations from the prefab, and calls
 * Initialize last.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdSpawner : Spawner 
{
	public List<BirdTargetPoint> movementPoints;
	public Transform movementPointsParent;
	private Bird birdPrefab;
	public float activeDistance = 30;
	public float shootInterval = -1;

	private void Awake()
	{
		birdPrefab = poolPrefab.GetComponent<Bird>();
		// Awake runs before Spawner.Start, so the inspector distance is in place before any
		// distance check.
		activationDistance = activeDistance;
	}

	public override Enemy Spawn()
	{
		Enemy enemy = base.Spawn();
		Bird bird = enemy.GetComponent<Bird> ();
		bird.movementPoints = movementPoints;
		bird.Model.rotation = birdPrefab.Model.rotation;
		bird.head.rotation = birdPrefab.head.rotation;
		bird.shootInterval = shootInterval;
		bird.Initialize ();
		return enemy;
	}
}
