/*
 * Sets the "Die" trigger on every physics step while the enemy is dying.
 */
using UnityEngine;

public class DeadEnemyAnimation : MonoBehaviour 
{
	public Enemy enemy;
	
	void FixedUpdate()
	{
		if(enemy.Dying)
		   enemy.animator.SetTrigger("Die");
	}
}
