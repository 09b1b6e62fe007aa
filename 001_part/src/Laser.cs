using UnityEngine;

/// <summary>
/// Laser beam that kills the hero on touch, or pops a Shield that takes the touch instead;
/// CrateLaser stretches it between two points.
/// </summary>
public class Laser : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		Shield shield = other.GetComponent<Shield>();
		Ninja ninja = other.GetComponent<Ninja>();
		if(shield)
			shield.GetHit(collider2D);
		else if(ninja)
		   ninja.TakeDamage(transform, true);
	}
}
