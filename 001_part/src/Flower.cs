using UnityEngine;

/// <summary>
/// Rooted plant enemy. While the hero is within shootDistance its neck turns toward him (the neck's
/// up axis points the way it shoots), and every shootInterval (0 or less: never) it fires a pooled
/// FlowerProjectile along the neck.
/// </summary>
public class Flower : Enemy
{
	public Transform neck;
	/// <summary>
	/// Child pooler at the mouth (under the neck) whose prefab is a FlowerProjectile; the
	/// projectile's launchForce sets its speed.
	/// </summary>
	public Pooler projectilePooler;
	public float shootInterval = 2;
	public float shootDistance = 10;
	public float turnSpeed = 5;

	private Transform hero;
	private Timer shootTimer;

	private Transform Hero
	{
		get
		{
			if (!hero)
			{
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				hero = player ? player.transform : null;
			}
			return hero;
		}
	}

	private bool HeroInRange
	{
		get { return Hero && Vector3.Distance(Hero.position, neck.position) <= shootDistance; }
	}

	public override void Start()
	{
		base.Start();

		// A flower placed in the scene is not woken by a spawner.
		if (shootTimer == null)
			LateWakeUp();
	}

	/// <summary>
	/// Called by FlowerSpawner after it has set the neck, the shooting values and the parent; the
	/// shooting interval starts here.
	/// </summary>
	public void LateWakeUp()
	{
		shootTimer = new Timer(shootInterval, false);
	}

	void FixedUpdate()
	{
		// Rooted, and possibly parented to something moving, so the body stays kinematic (WakeUp
		// and hurt recovery make it dynamic).
		rigidbody2D.isKinematic = true;

		if (Hurting || !HeroInRange)
			return;

		Vector3 toHero = Hero.position - neck.position;
		float angle = Mathf.Atan2(toHero.y, toHero.x) * Mathf.Rad2Deg - 90;
		neck.rotation = Quaternion.Lerp(neck.rotation, Quaternion.Euler(0, 0, angle), turnSpeed * Time.fixedDeltaTime);

		if (shootInterval > 0 && shootTimer.FixedTick())
			TryToShoot();
	}

	/// <summary>
	/// Fires one projectile along the neck if the hero is within shootDistance.
	/// </summary>
	public void TryToShoot()
	{
		if (!HeroInRange)
			return;

		Helpers.ShootProjectile(projectilePooler, neck.up, collider2D);
	}
}
