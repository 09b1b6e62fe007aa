/*
 * Polls until the black spirit's object becomes inactive, then fires every signal once and
 * disables itself.
 */
using UnityEngine;

public class CoreWinSignals : MonoBehaviour 
{
	public Signal[] signals;
	public CoreBlackSpirit blackSpirit;
	
	void FixedUpdate()
	{
		if(!blackSpirit.gameObject.activeSelf)
		{
			for(int i = 0; i < signals.Length; i++)
			{
				signals[i].Invoke();
			}
			
			enabled = false;
		}
	}
}
