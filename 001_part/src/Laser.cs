using UnityEngine;

/// <summary>
/// Laser beam that kills the hero on touch; CrateLaser stretches it between two points.
/// </summary>
public class Laser : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		Ninja ninja = other.GetComponent<Ninja>();
		if(ninja)
		   ninja.TakeDamage(transform, true);
	}
}
