/*
 * Holds instances of one prefab as children. PullObject returns the first one whose ReadyForPull
 * is true, or instantiates and enters a new one, linking its Poolers to sibling SubPools through
 * the parent Pool. ReturnToPool only deactivates; Poolable.ResetForPool sets the flag that makes
 * an object pullable again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubPool : MonoBehaviour
{
	public List<Poolable> poolables;
	public Transform prefab;

	public Poolable PullObject ()
	{
		Poolable target = null;
			
		// Pulling does not mark the object as taken; the caller's WakeUp does, so a pull without
		// WakeUp returns the same object again.
		for (int i = 0; i < poolables.Count; ++i) {
			Poolable candidate = poolables [i];
			if (candidate.ReadyForPull) {
				target = candidate;
				break;
			}
		}
			
		if (!target) {
			print ("New " + prefab.name + " created for pool.");
			target = (Instantiate (prefab) as Transform).GetComponent<Poolable> ();
			Pooler mayBePooler = target.GetComponent<Pooler> ();
			if (mayBePooler) {
				// Requires this SubPool's parent to carry the Pool component.
				SubPool actualPool = transform.parent.GetComponent<Pool> ().FindSubPool (mayBePooler.poolPrefab);
				mayBePooler.pool = actualPool;
			}
			if (target.hasChildPoolers) {
				Pooler[] childPoolers = target.GetComponentsInChildren<Pooler> ();
				foreach (Pooler child in childPoolers) {
					child.pool = (transform.parent.GetComponent<Pool> ().FindSubPool (child.poolPrefab));
				}
			}
			
			EnterObject (target);
		}

		return target;
	}
	
	public void EnterObject (Poolable poolObject)
	{
		if (poolables == null) {			
			poolables = new List<Poolable> ();
		}
		
		poolables.Add (poolObject);
		poolObject.pool = this;
		poolObject.transform.parent = transform;
		poolObject.gameObject.SetActive (false);
	}
	
	public void ReturnToPool (Poolable poolable)
	{
		poolable.gameObject.SetActive (false);
	}
	
	public void AddObject (Pool.PoolObjectCreator poolObjectCreator)
	{
		Poolable poolable = poolObjectCreator (prefab, this);
		poolable.transform.parent = transform;
		// The creator may already have entered the object, so the check prevents a duplicate
		// entry.
		if (!poolables.Contains (poolable))
			poolables.Add (poolable);
	}
}
