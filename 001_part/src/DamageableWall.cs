/*
 * A wall enemy with several colliders. It plays a hit sound and flashes on hits that do not kill
 * it, disables all its colliders on death, and re-enables them on wake while staying kinematic.
 */
using UnityEngine;

public class DamageableWall : Enemy 
{
	public Collider2D[] colliders;
	public string hitSoundEvent;
	
	public override void Hurt (float delay, bool giveSpirits = false, bool applyHitEffect = false)
	{
		// Only a hurt with a delay of exactly 0.2 has any effect.
		if(delay != 0.2f)
		return;
		
		SoundManager.PlayParentedSound(hitSoundEvent, gameObject);
		
		if(currentHp > 1)
		   flasher.StartFlashing();
	
  		base.Hurt (delay, giveSpirits, applyHitEffect);
	}
	
	protected override void Die(float delay)
	{
		base.Die(0);
		
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = false;
		}
	}
	
	public override void WakeUp ()
	{
		base.WakeUp ();
		
		rigidbody2D.isKinematic = true;
		
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = true;
		}
	}
}
