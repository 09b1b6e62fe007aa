/*
 * Spawns patrolling flyers and passes on any motion curves, start randomization and spirit count
 * set here.
 */
using UnityEngine;

public class FlyingEnemySpawner : Spawner 
{
	public CurveTicker xMotion;
	public CurveTicker yMotion;
	public bool randomizeStartPosition = true;
	public int spiritCount = -1;

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		PatrollingFlyer flyer = enemy.GetComponent<PatrollingFlyer>();
		// A curve counts as set only if it has keys. An empty curve leaves the flyer's own x
		// motion untouched, and y below works the same way.
		if (xMotion.curve.keys != null && xMotion.curve.keys.Length > 0)
		{
			flyer.xMotion.curve = xMotion.curve;
			flyer.xMotion.timeScale = xMotion.timeScale;
			flyer.xMotion.moveScale = xMotion.moveScale;
		}
		
		if (yMotion.curve.keys != null && yMotion.curve.keys.Length > 0)
		{
			flyer.yMotion.curve = yMotion.curve;
			flyer.yMotion.timeScale = yMotion.timeScale;
			flyer.yMotion.moveScale = yMotion.moveScale;
		}
		
		if (randomizeStartPosition)
			flyer.RandomizeStartPosition();

		// -1 keeps the flyer's spirit count. 0 or more replaces it.
		if (spiritCount > -1)
			flyer.spiritCount = spiritCount;

		return enemy;
	}

	[Signal]
	void Activate()
	{
		activated = true;
	}
	
	[Signal]
	void Deactivate()
	{
		activated = false;
	}
}
