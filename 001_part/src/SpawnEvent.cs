/*
 * Forwards Spawn calls to the first Spawner under this object's parent, found in Start.
 */
using UnityEngine;

public class SpawnEvent : MonoBehaviour 
{
	private Spawner spawner;

	private void Start()
	{
		spawner = transform.parent.GetComponentInChildren<Spawner>();
	}

	public void Spawn()
	{
		spawner.Spawn();
	}
}
