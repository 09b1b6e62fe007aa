/*
 * Runs the subclass's HurtEffect after the given delay through Invoke.
 */
using UnityEngine;

public abstract class EnemyHurtEffect : MonoBehaviour 
{
	public abstract void HurtEffect();
	
	public void GetHurt(float delay)
	{
		Invoke("HurtEffect", delay);
	}
}
