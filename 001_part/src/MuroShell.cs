/*
 * A shell enemy that ignores hits until the player attacks it. A static count tracks the living
 * shells, and when the last one dies its core orb dies too.
 */
using UnityEngine;
using System.Collections.Generic;

public class MuroShell : Enemy 
{
	public List<Collider2D> cordColliders;
	public CoreOrb coreOrb;
	private bool attackAllowed;

	public static int count;

	public override void Start()
	{		
		base.Start();
		count++;
		// A random speed for 0.1 seconds leaves each shell at a different point in its animation.
		animator.speed = Random.Range(0, 2000);
		Invoke("ResetAnimator", 0.1f);
	}
	
	private void ResetAnimator()
	{
		animator.speed = 1;
	}
	
	public override void Hurt (float delay, bool giveSpirits = false, bool applyHitEffect = false)
	{
		if(!attackAllowed)
		   return;
		
  		base.Hurt (delay, giveSpirits, applyHitEffect);
	}
	
	public override void GetAttacked()
	{
		attackAllowed = true;
		base.GetAttacked();
	}
	
	protected override void Die(float delay)
	{
		base.Die(delay);
		Invoke("DisableCordColliders", delay * Enemy.splitDelay);
		
		count--;
		if(count < 1)		   
		{	
			coreOrb.Die();
		}
	}
	
	private void DisableCordColliders()
	{
		for(int i = 0; i < cordColliders.Count; i++)
		{
			cordColliders[i].enabled = false;
		}
	}
}
