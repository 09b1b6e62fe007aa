using UnityEngine;

/// <summary>
/// Plays a boulder's impact sound when it hits something fast enough; BoulderSoundDisabler turns it
/// off once the boulder has rolled past.
/// </summary>
public class BoulderSounds : MonoBehaviour 
{
	public string impactSound = "";
	public float minImpactSpeed = 1;
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Collision messages reach disabled components too, so the flag is checked here.
		if(!enabled || rigidbody2D.velocity.magnitude < minImpactSpeed)
		   return;
		
		SoundManager.PlayParentedSound(impactSound, gameObject);
	}
}
