/*
 * Keeps up to maxSpawns pooled enemies around this point while the Player-tagged ninja is within
 * activationDistance or in a child SpawnerControlArea. Each fixed step first drops dead or
 * pull-ready spawns from the list. It then runs the spawn timer, or, when the ninja is away,
 * returns spawns that are at least activationDistance from him to the pool. When the timer
 * finishes, InitiateSpawning calls Spawn, which subclasses override to set up the enemy. A
 * checkpoint reset pools every spawn and restarts the timer.
 */
using System;
using System.Collections.Generic;
using PowerTools;
using UnityEngine;

public class Spawner : Pooler, ResettableForCheckpoint
{
	public int maxSpawns = 1;
	public string spawnSound;
	public float spawnTime = 5;
	public float startDelay;
	public float ninjaTooCloseDistance = 2;
	public bool oneShot;
	public bool spawnAtStart = true;
	public float activationDistance = 30;
	public bool rotateSpawn;
	protected Transform ninja;
	protected List<Enemy> spawns;
	protected List<Enemy> obsoleteSpawns;
	private Timer spawnTimer;

	/// <summary>
	/// A missing ninja counts as not close.
	/// </summary>
	protected bool NinjaCloseEnoughForSpawning
	{
		get
		{
			return ninja && Vector3.Distance(transform.position, ninja.position) <= activationDistance;
		}
	}

	public bool NoSpawns
	{
		get
		{
			// Also true before Start has created the list.
			return spawns == null || spawns.Count < 1;
		}
	}
	
	protected bool SpawnsFull
	{
		get
		{
			return spawns.Count >= maxSpawns;
		}
	}

	public List<Enemy> Spawns { get { return spawns; } }
	protected SpawnerControlArea[] controlAreas;
	private bool activatedAtStart;

	public Color controlAreaGizmos = Color.red;
	public bool activated = true;
	public bool detatchControlAreas;
	public bool printStatus;

	public virtual void Start()
	{
		spawns = new List<Enemy>();
		obsoleteSpawns = new List<Enemy>();
		// While startDelay is positive, FixedUpdate does nothing except clean up the list.
		if (startDelay > 0)
			Invoke ("ZeroStartDelay", startDelay);
		ninja = GameObject.FindGameObjectWithTag("Player").transform;
		controlAreas = GetComponentsInChildren<SpawnerControlArea> ();
		// Detached areas no longer follow this transform.
		if (detatchControlAreas)
		{
			for (int i = 0; i < controlAreas.Length; i++)
			{
				controlAreas[i].transform.parent = null;
			}
		}
		// A zero-length timer means the first spawn doesn't wait a full spawnTime. Otherwise
		// HandleSpawning creates a spawnTime timer.
		if (startDelay <= 0 && spawnAtStart)
		{
			spawnTimer = new Timer(0, true);
		}
		activatedAtStart = activated;
	}

	void ZeroStartDelay()
	{
		startDelay = 0;
		// Spawns at once if the ninja is within range, skipping the area, slot and timer checks.
		if (spawnAtStart && NinjaCloseEnoughForSpawning)
		{
			InitiateSpawning ();
		}
	}
	
	public virtual void FixedUpdate()
	{
		// Runs even while delayed or deactivated, so dead spawns still leave the list.
		CheckSpawnReset();
		if (startDelay > 0 || !activated)
			return;
		
		// Either condition leads to HandleSpawning, which still requires NinjaInArea.
		if (NinjaReallyInControlArea || NinjaCloseEnoughForSpawning)
			HandleSpawning ();
		else
			HandleIdle();
	}
	
	protected virtual void HandleIdle()
	{
		if (NoSpawns || !ninja)
			return;

		if (printStatus)
			print ("idling with spawn");

		// Far spawns are collected first and removed afterwards, because removing inside the loop
		// would skip the element after each removed one.
		HandleSpawns(delegate(Enemy spawn)
		             {
				if (Vector3.Distance(spawn.transform.position, ninja.position) >= activationDistance)
					obsoleteSpawns.Add(spawn);
		});

		if (obsoleteSpawns.Count < 1)
			return;

		for (int i = 0; i < obsoleteSpawns.Count; i++)
		{
			PutSpawnToSleep(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}

	protected void ClearSpawns()
	{
		HandleSpawns(delegate(Enemy spawn)
		             {
			obsoleteSpawns.Add(spawn);
		});

		for (int i = 0; i < obsoleteSpawns.Count; i++)
		{
			PutSpawnToSleep(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}

	protected void HandleSpawns(HandleSpawn handleSpawn)
	{
		for (int i = 0; i < spawns.Count; i++)
		{
			handleSpawn(spawns[i]);
		}
	}

	protected delegate void HandleSpawn(Enemy spawn);

	protected void PutSpawnToSleep(Enemy spawn)
	{
		spawn.ResetForPool();
		spawns.Remove(spawn);
		// Each pooled spawn resets the timer to zero length, so a freed slot refills without the
		// full wait.
		spawnTimer = new Timer(0, true);
	}

	protected virtual bool NinjaInArea
	{
		get
		{
			// Being too close blocks spawning even inside an area. The default distance is 2
			// units.
			if (Vector3.Distance (ninja.position, transform.position) <= ninjaTooCloseDistance)
				return false;

			if (controlAreas.Length < 1)
				return true;

			return NinjaReallyInControlArea;
		}
	}

	protected bool NinjaReallyInControlArea
	{
		get
		{
			for (int i = 0; i < controlAreas.Length; i++) 
			{
				if (controlAreas[i].Occupied)
					return true;
			}
			return false;
		}
	} 

	protected virtual void HandleSpawning()
	{
		if (SpawnsFull)
			return;

		if (!NinjaInArea)
			return;

		// The first eligible step only creates the timer, which ticks on later steps. Steps that
		// fail the checks above don't tick it, so the wait pauses. Example: with spawnTime 5, the
		// spawn comes after 5 seconds of eligible steps.
		if (spawnTimer != null)
			HandleSpawnTimer();
		else
			spawnTimer = new Timer(spawnTime, false);
	}

	private void CheckSpawnReset()
	{
		if (NoSpawns)
			return;

		HandleSpawns(delegate(Enemy spawn) 
		{
			// Removed from the list without ResetForPool, unlike PutSpawnToSleep.
			if (spawn.Dead || spawn.ReadyForPull)
			{
				obsoleteSpawns.Add(spawn);
			}
		});

		if (obsoleteSpawns.Count < 1)
			return;
		
		for (int i = 0; i < obsoleteSpawns.Count; i++)
		{
			spawns.Remove(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}

	private void HandleSpawnTimer()
	{
		if (spawnTimer.FixedTick())
		{
			// Nulling the timer lets the next eligible step start a fresh spawnTime timer.
			spawnTimer = null;
			InitiateSpawning();
		}
	}

	public virtual void InitiateSpawning()
	{
		Spawn ();
	}

	public virtual Enemy Spawn()
	{
		// The sound is parented to the spawner and posted before the pool spawn.
		SoundManager.PlayParentedSound(spawnSound, gameObject);
		Poolable poolable = SpawnFromPool();
		Enemy enemy = poolable.GetComponent<Enemy>();
		if (rotateSpawn)
			enemy.transform.rotation = transform.rotation;
		spawns.Add(enemy);
		// With oneShot, the spawner disables itself after the first spawn. ResetForCheckpoint
		// enables it again.
		if (oneShot)
			enabled = false;
		return enemy;
	}

	public virtual void OnDrawGizmos()
	{
		if (!poolPrefab)
			return;
		BoxCollider2D col = poolPrefab.GetComponent<BoxCollider2D>();
		if (!col)
			return;

		Gizmos.color = Color.magenta;
		// Draws in local space, so the box follows the spawner's rotation and the sphere centers
		// on the spawner.
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(new Vector3(col.center.x, col.center.y), col.size);

		if (ninjaTooCloseDistance <= 0)
			return;

		Gizmos.DrawWireSphere(Vector3.zero, ninjaTooCloseDistance);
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

	public virtual void ResetForCheckpoint ()
	{
		// Pools every current spawn before the timer restarts.
		ClearSpawns();
		spawnTimer = new Timer(spawnTime, spawnAtStart);
		if (oneShot)
			enabled = true;
	}
}
