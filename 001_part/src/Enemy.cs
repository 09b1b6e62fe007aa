/*
 * Base class for enemies. Each hit lowers hp, then the enemy either enters a hurting state that
 * hides its hit boxes or starts dying. Dying schedules the split into pieces, the flash or camera
 * hit effect, and Disable after the given delay. Disable plays the death sound, may release
 * spirits and marks the enemy dead, and pooled enemies are reset later. WakeUp restores all of
 * this so the enemy can be reused.
 */
using UnityEngine;

public abstract class Enemy : Poolable 
{
	public int hp = 1;
	public SpriteFlasher flasher;
	public Transform alternateAttackTarget;
	/// <summary>
	/// Seconds from death until a pooled enemy is reset.
	/// </summary>
	private static float poolDelay = 4.5f;
	/// <summary>
	/// With a death delay of 1, pieces split at 0.95 s and the hit effect runs at 0.475 s.
	/// </summary>
	protected static float splitDelay = 0.95f;
	public Pooler spiritPooler;
	public Pooler splashPooler;
	public int spiritCount;
	public float spiritDispersion;
	public NinjaEater ninjaEater;
	public IntroScalerColliderEnabler introScalerHelper;
	public string deathSound;
	public bool splitOnDeath = true;
	public Animator animator;
	public SplitToPieces splitToPieces;
	
	protected int currentHp;
	protected Collider2D ninjaDamageBox;
	protected GameObject hitBox;
	protected HealthState healthState;
	
	private bool grantSpirits;
	private bool hitEffectOn;
	
	
	#region Properties
	public bool BeingAttacked { get { return healthState == HealthState.beingAttacked; } }
	public bool Hurting { get { return healthState == HealthState.hurting; } }
	public bool Dying { get { return healthState == HealthState.dying; } }
	public bool Dead { get { return healthState == HealthState.dead; } }
	public HealthState StateOfHealth { get { return healthState; } }
	/// <summary>
	/// Falls back to the enemy's own transform when no alternate target is set.
	/// </summary>
	public Transform AttackTarget { get { return alternateAttackTarget ? alternateAttackTarget : transform; } }
	#endregion
		
	public void DisableHitBox()
	{
		if(hitBox)
		   hitBox.collider2D.enabled = false;
	}
	
	public virtual void Start()
	{
		// Needs children with exactly these names. hp is copied so that each life starts full.
		ninjaDamageBox = transform.Find("Ninja Damage Box").collider2D;
		hitBox = transform.Find("Hit Box").gameObject;
		currentHp = hp;
	}
	
	/// <summary>
	/// Undoes what Die and GetAttacked switch off, so a pooled enemy comes back healthy and with
	/// physics on.
	/// </summary>
	public override void WakeUp()
	{
		base.WakeUp();
		enabled = true;
		healthState = HealthState.healthy;
		rigidbody2D.isKinematic = false;
		currentHp = hp;
		hitEffectOn = false;
		
		if(hitBox)
		   hitBox.collider2D.enabled = true;
		
		if(ninjaDamageBox)
		   ninjaDamageBox.enabled = true;
		
		if(introScalerHelper)
		   introScalerHelper.ToggleColliders(false);
	}
	
	public virtual void Hurt(float delay, bool giveSpirits = false, bool applyHitEffect = false)
	{
		hitEffectOn = applyHitEffect;
		grantSpirits = giveSpirits;
		
		// With hp 3, the first two hits hurt the enemy and the third kills it.
		currentHp--;
		if(currentHp < 1)
		{
			Die(delay);
			return;
		}
		
		GetHurt(delay);
	}
	
	protected virtual void GetHurt(float delay)
	{
		healthState = HealthState.hurting;
		ninjaDamageBox.gameObject.SetActive(false);
		hitBox.SetActive(false);
		
		EnemyHurtEffect hurtEffect = GetComponent<EnemyHurtEffect>();
	
		if(hurtEffect)
		   hurtEffect.GetHurt(delay);
		
		Mover mover = GetComponent<Mover>();
		if(mover)
		   mover.Stop();
	}
	
	public virtual void RecoverFromHurting()
	{
		healthState = HealthState.healthy;
		ninjaDamageBox.gameObject.SetActive(true);
		hitBox.SetActive(true);
	}
	
	protected virtual void Die(float delay)
	{
		// Blocks a second death while the first one is in progress.
		if(Dying)
		   return;
		
		healthState = HealthState.dying;
		
		// Pieces split only when Helpers.PositionInScreen accepts the position with the 2
		// argument.
		if(splitToPieces && Helpers.PositionInScreen(transform.position, 2f))
		   splitToPieces.Activate(delay * splitDelay);
		
		if(hitEffectOn)
		   Invoke("ApplyHitEffect", delay * Enemy.splitDelay * 0.5f);
		else if(flasher)
		   flasher.StartFlashing();
		
		if(rigidbody2D)
		   rigidbody2D.isKinematic = true;
		
		// Disable runs after the full delay, which is later than the split at 0.95 of it.
		Invoke("Disable", delay);
		
		// Only pooled enemies are reset, 4.5 seconds after death.
		if(pool)
		{
			Invoke ("ResetForPool", poolDelay);
		}
	
		// Stops this component's update callbacks.
		enabled = false;
	}
	
	private void ApplyHitEffect()
	{
		if(flasher)
		   flasher.StartFlashing();
		
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		
		if(follow)
		   follow.ApplyHitEffect();
		
		Camera.main.GetComponent<HitEffectPositionOffsetter>().Activate(transform);
	}
	
	public override void ResetForPool ()
	{
 		base.ResetForPool ();
		// Cancels any pending Disable, hit effect or other invokes, so a reused enemy starts with
		// none.
		CancelInvoke();
		
		if(splitToPieces)
		   splitToPieces.ResetBodyParts();
		
		if(ninjaEater)
		   ninjaEater.ninja = null;
	}
	
	protected virtual void Disable()
	{
		if(splashPooler)
		     splashPooler.SpawnFromPool();
		
		SoundManager.PlayParentedSound(deathSound, gameObject);
		GrantSpirits();
		
		healthState = HealthState.dead;
		gameObject.SetActive(false);
	}
	
	protected void GrantSpirits()
	{
		if(grantSpirits)
		{				
			// Spirits fan out evenly from a random start angle: with spiritCount 4 they leave 90
			// degrees apart, and with 0 none are made.
			Vector3 direction = Vector3.up;
			float angle = Random.Range(0f, 360f);
			direction = Quaternion.AngleAxis(angle, Vector3.forward) * direction;
			
			float spiritAngle = 360f / spiritCount;
			
			for(int i = 0; i < spiritCount; i++)
			{
				CreateSpirit(direction);
				direction = Quaternion.AngleAxis(spiritAngle, Vector3.forward) * direction;
			}
		}
	}
	
	private void CreateSpirit(Vector3 direction)
	{
		if(spiritDispersion != 0)
		{
			// Each spirit's direction is also turned by a random amount of up to spiritDispersion
			// degrees either way.
			float angle = Random.Range(-spiritDispersion, spiritDispersion);
			direction = Quaternion.AngleAxis(angle, Vector3.forward) * direction;
		}
		
		Spirit spirit = spiritPooler.SpawnFromPool().GetComponent<Spirit>();
		// Placed at the pooler's position, moved 5 units toward negative z.
		spirit.transform.position = spiritPooler.transform.position - Vector3.forward * 5;
		spirit.GiveDirection(direction);
	}
	
	public virtual void GetAttacked()
	{
		// Freezes the enemy while an attack is under way: physics, both damage boxes and its
		// updates are all switched off.
		healthState = HealthState.beingAttacked;
		rigidbody2D.isKinematic = true;
		
		if(ninjaDamageBox)
		   ninjaDamageBox.enabled = false;
		
		hitBox.collider2D.enabled = false;
		
		enabled = false;
	}
	
	public enum HealthState
	{
		healthy = 0,
		beingAttacked = 1,
		hurting = 2,
		dying = 3,
		dead = 4
	}
}
