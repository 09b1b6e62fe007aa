using UnityEngine;

/// <summary>
/// The hero, on the "Player"-tagged object beside its Mover. Walks through the Mover, dashes at an
/// attacked enemy and hurts it on arrival, and dies to a hit unless a registered DamageShield takes
/// it; a death shows the DeathSpot and hands input to InputManager's restart click, and Respawn
/// brings the hero back at a checkpoint.
/// </summary>
public class Ninja : MonoBehaviour
{
	public DeathSpot deathSpot;
	/// <summary>
	/// Breaks the hero apart on a splitting death; put back on respawn.
	/// </summary>
	public SplitToPieces splitToPieces;
	/// <summary>
	/// Hidden while the hero lies split apart.
	/// </summary>
	public GameObject model;
	/// <summary>
	/// The delay handed to Enemy.Hurt: a killed enemy splits and dies after it, and the dash then
	/// ends with the Mover's launch.
	/// </summary>
	public float hitDelay = 0.1f;
	/// <summary>
	/// Speed the hero bounces back at from an enemy that survives the hit.
	/// </summary>
	public float hurtBounceSpeed = 5;
	/// <summary>
	/// A dash that has not ended after this many seconds is given up.
	/// </summary>
	public float maxAttackTime = 2;
	public string deathSound = string.Empty;

	Mover mover;
	Enemy target;
	bool hitLanded;
	float attackTime;
	bool targetWasKinematic;
	Vector3 dashDirection;
	bool dead;
	DamageShield shield;
	Transform deathSpotParent;
	Vector3 deathSpotLocalPosition;

	/// <summary>
	/// True while dashing at the target, before the hit lands.
	/// </summary>
	public bool GoingForAttack
	{
		get { return target && !hitLanded; }
	}

	public Transform AttackTarget
	{
		get { return target ? target.AttackTarget : null; }
	}

	/// <summary>
	/// True from Attack until the dash is over, including the wait for a killed target to die.
	/// </summary>
	public bool AttackInProgress
	{
		get { return target; }
	}

	public bool Attacking
	{
		get { return mover.MovingFreely; }
	}

	public bool Dead
	{
		get { return dead; }
	}

	public bool Grounded
	{
		get { return mover.Grounded; }
	}

	public bool Walking
	{
		get { return !dead && mover.MovingHorizontally; }
	}

	void Awake()
	{
		mover = GetComponent<Mover>();
		if (deathSpot)
		{
			deathSpotParent = deathSpot.transform.parent;
			deathSpotLocalPosition = deathSpot.transform.localPosition;
		}
	}

	void FixedUpdate()
	{
		if (!target)
			return;

		attackTime += Time.fixedDeltaTime;
		if (attackTime > maxAttackTime)
		{
			StopAttacking();
			return;
		}

		if (hitLanded)
		{
			// The Mover ends the dash once the killed target is dead, launching the hero along its
			// last step, which may have swung back past the target meanwhile: the launch keeps the
			// Mover's speed (its x and y scales are equal) along the dash. A target pooled away
			// before that never dies.
			if (!mover.MovingFreely)
			{
				rigidbody2D.velocity = dashDirection * rigidbody2D.velocity.magnitude;
				target = null;
			}
			else if (!target.gameObject.activeInHierarchy && !target.Dead)
				StopAttacking();
			return;
		}

		if (!target.gameObject.activeInHierarchy)
			StopAttacking();
		else if (mover.CloseEnough)
			HitTarget();
	}

	public void Move(int direction)
	{
		if (dead || AttackInProgress)
			return;
		mover.MoveHorizontally(direction);
	}

	/// <summary>
	/// On the ground the hero stops at once; in the air only walking speed is dropped, so a fall or
	/// a launch carries on.
	/// </summary>
	public void StopMoving()
	{
		if (dead || AttackInProgress)
			return;
		if (mover.Grounded)
			mover.Stop();
		else
			mover.MoveHorizontally(0f);
	}

	/// <summary>
	/// Dashes at the enemy, which freezes for the hit; ignored while an attack is in progress.
	/// </summary>
	public void Attack(Enemy enemy)
	{
		if (dead || AttackInProgress || !enemy || enemy.Dying || enemy.Dead)
			return;

		target = enemy;
		hitLanded = false;
		attackTime = 0;
		targetWasKinematic = enemy.rigidbody2D.isKinematic;
		dashDirection = (enemy.AttackTarget.position - transform.position).normalized;
		enemy.GetAttacked();
		mover.Move(enemy);
	}

	void HitTarget()
	{
		hitLanded = true;
		// Scenes without the camera's hit effect get the plain death flash.
		bool hitEffect = Camera.main && Camera.main.GetComponent<HitEffectPositionOffsetter>();
		target.Hurt(hitDelay, true, hitEffect);

		// A killed target is left to the Mover, which holds the hero on it until it is dead.
		if (target.Dying || target.Dead)
			return;

		// A target that lives through the hit ends the dash, and the hero bounces off it.
		Vector3 away = (transform.position - target.AttackTarget.position).normalized;
		if (!target.Hurting)
			ReleaseTarget();
		target = null;
		mover.Stop();
		rigidbody2D.velocity = away * hurtBounceSpeed;
	}

	/// <summary>
	/// Gives an enemy frozen by GetAttacked but never hurt its physics and boxes back.
	/// </summary>
	void ReleaseTarget()
	{
		if (!target || !target.BeingAttacked)
			return;

		target.enabled = true;
		target.rigidbody2D.isKinematic = targetWasKinematic;
		EnableCollider(target.transform.Find("Hit Box"));
		EnableCollider(target.transform.Find("Ninja Damage Box"));
		target.RecoverFromHurting();
	}

	static void EnableCollider(Transform box)
	{
		if (box && box.collider2D)
			box.collider2D.enabled = true;
	}

	public void StopAttacking()
	{
		if (!target)
			return;

		if (!hitLanded)
			ReleaseTarget();
		target = null;
		mover.Stop();
	}

	public void RegisterShield(DamageShield shield)
	{
		this.shield = shield;
	}

	/// <summary>
	/// True when the hero takes the hit; a registered shield absorbs one hit instead.
	/// </summary>
	public bool TakeDamage(Transform source, bool split)
	{
		if (dead)
			return false;

		if (shield)
		{
			shield.Activate(source);
			shield = null;
			return false;
		}

		Die(source, split);
		return true;
	}

	/// <summary>
	/// Death with no killer, whatever the shield.
	/// </summary>
	public void Kill()
	{
		Die(null, true);
	}

	void Die(Transform killer, bool split)
	{
		if (dead)
			return;

		StopAttacking();
		dead = true;
		mover.Stop();
		mover.enabled = false;
		rigidbody2D.velocity = Vector2.zero;
		// Held in place, or moved only by a grabbing enemy.
		rigidbody2D.isKinematic = true;
		collider2D.enabled = false;

		if (split)
		{
			if (splitToPieces)
				splitToPieces.Activate(0f);
			if (model)
				model.SetActive(false);
		}

		SoundManager.PlayParentedSound(deathSound, gameObject);

		if (deathSpot)
			deathSpot.Activate(killer, transform.position);

		InputManager inputManager = FindObjectOfType<InputManager>();
		if (inputManager)
			inputManager.NinjaDeath();
	}

	public void Respawn(Vector3 position)
	{
		StopAttacking();
		dead = false;

		transform.position = new Vector3(position.x, position.y, transform.position.z);
		rigidbody2D.isKinematic = false;
		rigidbody2D.velocity = Vector2.zero;
		collider2D.enabled = true;
		mover.enabled = true;
		mover.ExitFromRotatingPlatform();
		mover.ResetMover();

		if (splitToPieces)
			splitToPieces.ResetBodyParts();
		if (model)
			model.SetActive(true);

		// A grabbing enemy that was not reset lets go.
		NinjaEater[] eaters = FindObjectsOfType<NinjaEater>();
		for (int i = 0; i < eaters.Length; i++)
		{
			if (eaters[i].ninja == this)
				eaters[i].ninja = null;
		}

		if (deathSpot)
		{
			deathSpot.gameObject.SetActive(false);
			deathSpot.transform.parent = deathSpotParent;
			deathSpot.transform.localPosition = deathSpotLocalPosition;
		}

		CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
		if (cameraFollow)
			cameraFollow.Reset();
	}
}
