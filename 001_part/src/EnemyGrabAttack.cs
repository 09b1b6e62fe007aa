using UnityEngine;

/// <summary>
/// Grab attack: the enemy plays its "Attack" animation and pulls the caught hero into its
/// NinjaEater, holding it there until the eater lets go.
/// </summary>
public class EnemyGrabAttack : EnemyAttackAnimationTrigger 
{
	public Animator animator;
	public float pullSpeed = 10;
	/// <summary>
	/// Whether the grabbed hero is split apart or held whole.
	/// </summary>
	public bool splitGrabbedNinja;
	
	void Awake()
	{
		splitNinja = splitGrabbedNinja;
	}
	
	protected override void ActivateAnimation()
	{
		if(animator)
		   animator.SetTrigger("Attack");
	}
	
	protected override void ActivationFixedUpdate()
	{
		ninjaTransform.position = Vector3.MoveTowards(ninjaTransform.position, ninjaEater.transform.position, pullSpeed * Time.fixedDeltaTime);
		
		if(ninjaTransform.rigidbody2D)
		   ninjaTransform.rigidbody2D.velocity = Vector2.zero;
	}
}
