/*
 * Spawns climbers through the animator spawner and puts each one on path with the inversion flags.
 * Awake copies activeDistance into activationDistance.
 */
using UnityEngine;

public class ClimberSpawner : AnimatorSpawner 
{
	public ClimberPath path;
	public bool invertX;
	public bool invertY;
	public float activeDistance = 200;

	private void Awake()
	{
		activationDistance = activeDistance;
	}

	public override Enemy Spawn()
	{
		Enemy enemy = base.Spawn();
		Climber climber = enemy.GetComponent<Climber>();
		climber.Embark(path);
		climber.SetInverts(invertX, invertY);
		return enemy;
	}
}
