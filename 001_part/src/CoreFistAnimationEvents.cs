/*
 * Relays a fist's animation events to its CoreFist. Only the primary fist reports the end of a
 * side attack, so the cockpit hears it once, and camera shake is skipped when shakeAmount is not
 * positive.
 */
using UnityEngine;

public class CoreFistAnimationEvents : MonoBehaviour 
{
	public CoreFist coreFist;
	public bool secondaryFist;
	public float shakeAmount;
	public float shakeTime;
	
	public void SpawnFromPipes()
	{
		coreFist.SpawnFromPipes();
	}
	
	public void EndSideAttack()
	{
		if(!secondaryFist)
		   coreFist.EndSideAttack();
	}
	
	public void StopAiming()
	{
		coreFist.StopAiming();
	}
	
	public void ShakeCamera()
	{
		if(shakeAmount <= 0)
		   return;
		
		Camera.main.GetComponent<CameraFollow>().Shake(shakeAmount, shakeTime);
	}
}
