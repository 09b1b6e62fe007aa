using UnityEngine;

/// <summary>
/// Kills the hero on touch, or pops a Shield that takes the touch instead. DeathSpot and Shield
/// look for this component on the killer.
/// </summary>
public class Spikes : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		Hit(other);
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		Hit(collision.collider);
	}
	
	private void Hit(Collider2D other)
	{
		Shield shield = other.GetComponent<Shield>();
		if(shield)
		{
			shield.GetHit(collider2D);
			return;
		}
		
		Ninja ninja = other.GetComponent<Ninja>();
		// Spikes split the hero, as projectiles do.
		if(ninja)
		   ninja.TakeDamage(transform, true);
	}
}
