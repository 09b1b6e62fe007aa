using UnityEngine;

/// <summary>
/// Patrolling enemy that fires a pooled projectile the way it faces every shootInterval (0 or less:
/// only when forced). Setting forceShooting fires on the next physics step and restarts the
/// interval.
/// </summary>
public class PatrollingShootingEnemy : PatrollingEnemy
{
	/// <summary>
	/// Child pooler at the muzzle whose prefab is a BasicProjectile; its launchForce sets the speed.
	/// </summary>
	public Pooler projectilePooler;
	public float shootInterval = 2;
	public bool forceShooting;

	private Timer shootTimer;

	public override void WakeUp()
	{
		base.WakeUp();
		forceShooting = false;
		shootTimer = null;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();

		if (Hurting)
			return;

		if (shootTimer == null || forceShooting)
			shootTimer = new Timer(shootInterval, false);

		if (forceShooting)
		{
			forceShooting = false;
			Shoot();
		}
		else if (shootInterval > 0 && shootTimer.FixedTick())
		{
			Shoot();
		}
	}

	private void Shoot()
	{
		Vector3 direction = FacingRight ? Vector3.right : Vector3.left;
		Helpers.ShootProjectile(projectilePooler, direction, collider2D);
	}
}
