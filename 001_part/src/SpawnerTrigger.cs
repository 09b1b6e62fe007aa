/*
 * On any trigger entry, calls Spawn on every listed spawner. When oneShot is set, it first
 * disables its own collider so it fires only once.
 */
using UnityEngine;
using PowerTools;

public class SpawnerTrigger : MonoBehaviour 
{
	public Spawner[] spawners;
	public bool oneShot = true;

	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (oneShot)
			collider2D.enabled = false;
		for (int i = 0; i < spawners.Length; i++) 
		{
			spawners[i].Spawn();
		}
	}
}
