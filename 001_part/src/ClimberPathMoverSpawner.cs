/*
 * Starts each pooled object on path and sets its firstGoal to the last path point, so pathObjects
 * needs at least one entry.
 */
using UnityEngine;

public class ClimberPathMoverSpawner : TimedPooler
{
	public ClimberPath path;
	public bool invertX;
	public bool invertY;

	public override Poolable SpawnFromPool ()
	{
		Poolable poolable = base.SpawnFromPool();
		ClimberPathMover mover = poolable.GetComponent<ClimberPathMover>();
		mover.Embark(path);
		mover.firstGoal = path.pathObjects[path.pathObjects.Count - 1].position;
		return poolable;
	}
}
