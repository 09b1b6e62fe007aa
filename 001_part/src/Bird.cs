using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flying enemy that visits its movementPoints in turn (round again after the last), its model
/// facing the hero and its head turned toward him, and fires a pooled projectile at him every
/// shootInterval (0 or less: never).
/// </summary>
public class Bird : Enemy
{
	public List<BirdTargetPoint> movementPoints;
	public Transform model;
	public Transform head;
	/// <summary>
	/// Child pooler whose prefab is a BasicProjectile; the projectile's launchForce sets its speed.
	/// </summary>
	public Pooler projectilePooler;
	public float speed = 3;
	public float shootInterval = 2;

	private int pointIndex;
	private Timer shootTimer;
	private Transform hero;

	public Transform Model { get { return model; } }

	public override void Start()
	{
		base.Start();

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
			hero = player.transform;

		// A bird placed in the scene is not initialized by a spawner.
		if (shootTimer == null)
			Initialize();
	}

	/// <summary>
	/// Called by BirdSpawner after it has set the points and the interval: heads for the first
	/// point and starts the shooting interval.
	/// </summary>
	public void Initialize()
	{
		pointIndex = 0;
		shootTimer = new Timer(shootInterval, false);
	}

	void FixedUpdate()
	{
		// Moved by its transform, so the body stays kinematic (WakeUp and hurt recovery make it
		// dynamic).
		rigidbody2D.isKinematic = true;

		if (Hurting)
			return;

		Fly();

		if (!hero)
			return;

		Aim();

		if (shootInterval > 0 && shootTimer.FixedTick())
			Shoot();
	}

	private void Fly()
	{
		if (movementPoints == null || movementPoints.Count < 1)
			return;

		pointIndex %= movementPoints.Count;
		if (Helpers.StepTowards(transform, movementPoints[pointIndex].transform.position, speed))
			pointIndex++;
	}

	private void Aim()
	{
		Vector3 toHero = hero.position - head.position;
		model.rotation = Helpers.LookRotation(Vector3.up, toHero.x >= 0);

		// The head turns within the model's frame, whose right axis now points to the hero's side.
		Vector3 local = Quaternion.Inverse(model.rotation) * toHero;
		head.rotation = model.rotation * Quaternion.Euler(0, 0, Mathf.Atan2(local.y, local.x) * Mathf.Rad2Deg);
	}

	private void Shoot()
	{
		Vector3 direction = hero.position - projectilePooler.transform.position;
		Helpers.ShootProjectile(projectilePooler, direction, collider2D);
	}
}
