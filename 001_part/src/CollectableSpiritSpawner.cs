/*
 * Places a single batch of pooled spirits. Once the Player-tagged ninja comes within 30 units, it
 * spawns one spirit at each listed position and disables itself, so no later step repeats the
 * batch.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectableSpiritSpawner : Pooler 
{
	public List<Vector3> spawnPositions;
	Ninja ninja;
	static float distanceForActivation = 30;

	void Start()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja> ();
	}

	void FixedUpdate()
	{
		if (Vector3.Distance (transform.position, ninja.transform.position) > distanceForActivation)
			return;
		
		for (int i = 0; i < spawnPositions.Count; i++)
		{
			Poolable p = SpawnFromPool();
			p.transform.position = spawnPositions[i];
		}
		enabled = false;
	}

	/// <summary>
	/// In the editor, draws each position's launch radius, taken from the prefab's
	/// CollectableSpirit.
	/// </summary>
	void OnDrawGizmos()
	{
		if (spawnPositions == null || !poolPrefab)
			return;

		CollectableSpirit spirit = poolPrefab.GetComponent<CollectableSpirit>();
		if (!spirit)
			return;

		for (int i = 0; i < spawnPositions.Count; i++)
		{
			Gizmos.DrawWireSphere(spawnPositions[i], spirit.distanceForLaunch);
		}
	}
}
