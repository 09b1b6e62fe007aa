/*
 * Spawns flowers and prepares each one. The neck copies neckRotator turned 90 degrees about
 * Vector3.back, nonnegative shoot settings replace the flower's own, the flower is parented to
 * parentObject, it may shoot at once, and LateWakeUp runs last. Awake moves the spawner under
 * parentObject when one is set.
 */
using UnityEngine;

public class FlowerSpawner : Spawner 
{
	public Transform neckRotator;
	public Transform parentObject;
	public bool shootOnSpawn;
	public float shootInterval = -1;
	public float shootDistance = -1;
	public float activeDistance = 30;

	private void Awake()
	{
		if (parentObject)
			transform.parent = parentObject;
		
		activationDistance = activeDistance;
	}

	public override Enemy Spawn()
	{
		Enemy enemy = base.Spawn();
		Flower flower = enemy.GetComponent<Flower>();
		flower.neck.rotation = neckRotator.rotation;
		flower.neck.Rotate(Vector3.back * 90);
		
		// The -1 defaults keep the flower's own values. Zero or more overrides them.
		if (shootInterval >= 0)
			flower.shootInterval = shootInterval;

		if (shootDistance >= 0)
			flower.shootDistance = shootDistance;
		
		flower.transform.parent = parentObject;
		
		if (shootOnSpawn)
			flower.TryToShoot();
		
		flower.LateWakeUp ();
		
		return enemy;
	}

	public override void OnDrawGizmos ()
	{
		if (!neckRotator)
			return;
		
		Gizmos.color = Color.magenta;
		// Draws an arrowhead along neckRotator's right axis.
		Gizmos.DrawLine (neckRotator.position + neckRotator.up + neckRotator.right, neckRotator.position + neckRotator.right * 2);
		Gizmos.DrawLine (neckRotator.position - neckRotator.up + neckRotator.right, neckRotator.position + neckRotator.right * 2);
		
		base.OnDrawGizmos ();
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
