using UnityEngine;

/// <summary>
/// The enemy's hurt effect: plays its "Hurt" animation and flash, and after recoverTime gives the
/// enemy back its physics and boxes through Enemy.RecoverFromHurting.
/// </summary>
public class EnemyHurtAnimation : EnemyHurtEffect 
{
	public float recoverTime = 0.5f;
	
	private Enemy enemy;
	
	void Awake()
	{
		enemy = GetComponent<Enemy>();
	}
	
	public override void HurtEffect()
	{
		if(enemy.animator)
		   enemy.animator.SetTrigger("Hurt");
		
		if(enemy.flasher)
		   enemy.flasher.StartFlashing();
		
		CancelInvoke("Recover");
		Invoke("Recover", recoverTime);
	}
	
	private void Recover()
	{
		// An enemy killed or pooled in the meantime stays as it is.
		if(!enemy.Hurting)
		   return;
		
		// Undoes GetAttacked, which froze the enemy and switched off its colliders for the hit.
		enemy.enabled = true;
		enemy.rigidbody2D.isKinematic = false;
		enemy.transform.Find("Hit Box").collider2D.enabled = true;
		enemy.transform.Find("Ninja Damage Box").collider2D.enabled = true;
		enemy.RecoverFromHurting();
	}
}
