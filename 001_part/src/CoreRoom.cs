/*
 * Holds a room's attack anchor points and its camera height modifiers. A room counts as dead once
 * its splitter collider is disabled, and its height changers are switched on or off together.
 */
using UnityEngine;

public class CoreRoom : MonoBehaviour 
{
	public Transform cockPitPoint;
	public Transform leftSideAttackPoint;
	public Transform rightSideAttackPoint;
	public Transform upAttackPoint;
	
	public Collider2D splitterCollider;
	public CameraHeightModifier[] heightChangers;
	
	public bool Dead { get { return !splitterCollider.enabled; } }
	
	public void DisableHeightChangers()
	{
		for(int i = 0; i < heightChangers.Length; i++)
		{
			heightChangers[i].gameObject.SetActive(false);
		}
	}
	
	public void EnableHeightChangers()
	{
		for(int i = 0; i < heightChangers.Length; i++)
		{
			heightChangers[i].gameObject.SetActive(true);
		}
	}
}
