/*
 * Spawns path flyers and starts each one along the assigned ClimberPath.
 */
using UnityEngine;

public class PathFlyerSpawner : Spawner 
{
	public ClimberPath path;

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		enemy.GetComponent<PathFlyer>().Embark(path);
		return enemy;
	}
}
