using UnityEngine;

/// <summary>
/// Plays a boulder's impact sound when it hits something fast enough; BoulderSoundDisabler turns it
/// off once the boulder has rolled past.
/// </summary>
public class BoulderSounds : MonoBehaviour 
{
	public string impactSound = "";
	public float minImpactSpeed = 1;
	Vector2 oldVelocity;
	
	void FixedUpdate()
	{
		oldVelocity = rigidbody2D.velocity;
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Collision messages reach disabled components too, so the flag is checked here. The speed is
		// the previous physics step's, as the contact has already cancelled part of the current one.
		if(!enabled || oldVelocity.magnitude < minImpactSpeed)
		   return;
		
		SoundManager.PlayParentedSound(impactSound, gameObject);
	}
}
