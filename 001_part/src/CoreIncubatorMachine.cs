/*
 * Waits until every listed shell is dead, then splits once and disables itself.
 */
using UnityEngine;

public class CoreIncubatorMachine : MonoBehaviour 
{
	public MuroShell[] muroshells;
	public Splitter splitter;
	
	void FixedUpdate()
	{
		for(int i = 0; i < muroshells.Length; i++)
		{
			if(!muroshells[i].Dead)
			   return;
		}
		
		splitter.Split();
		enabled = false;
	}
}
