using UnityEngine;

/// <summary>
/// Pooler that calls SpawnFromPool every interval seconds, the first time one interval after
/// Start.
/// </summary>
public class TimedPooler : Pooler
{
	public float interval = 1;

	private Timer spawnTimer;

	void Start()
	{
		spawnTimer = new Timer(interval, false);
	}

	void FixedUpdate()
	{
		if (spawnTimer.FixedTick())
			SpawnFromPool();
	}
}
