/*
 * Pulls a free object from the assigned SubPool, moves it to this position and wakes it.
 */
using UnityEngine;

public class Pooler : MonoBehaviour
{
	public Transform poolPrefab;
	public SubPool pool;
	
	public int minimumObjects = 1;
	
	public virtual Poolable SpawnFromPool ()
	{
		Poolable target;
		
		target = pool.PullObject ();
		target.transform.position = transform.position;
		target.WakeUp ();
		
		return target;
	}
}
