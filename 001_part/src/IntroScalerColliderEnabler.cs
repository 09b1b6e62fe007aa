using UnityEngine;

/// <summary>
/// Keeps an enemy's colliders off while its scale-in intro plays and turns them back on once the
/// intro has finished (the IntroScale disables itself at the end).
/// </summary>
public class IntroScalerColliderEnabler : MonoBehaviour 
{
	public IntroScale intro;
	public Collider2D[] colliders;
	
	private bool waitingForIntro;
	
	public void ToggleColliders(bool on)
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = on;
		}
		
		waitingForIntro = !on;
	}
	
	void FixedUpdate()
	{
		if(waitingForIntro && (!intro || !intro.enabled))
		   ToggleColliders(true);
	}
}
