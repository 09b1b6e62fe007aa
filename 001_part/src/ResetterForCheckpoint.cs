using UnityEngine;

/// <summary>
/// Resets the level for a checkpoint respawn: every ResettableForCheckpoint in the scene resets
/// itself, then pooled objects still out of their pools go back, unless they opt out with
/// Poolable.resetForCheckPoint.
/// </summary>
public static class ResetterForCheckpoint
{
	public static void ResetAll()
	{
		MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
		for (int i = 0; i < behaviours.Length; i++)
		{
			ResettableForCheckpoint resettable = behaviours[i] as ResettableForCheckpoint;
			if (resettable != null)
				resettable.ResetForCheckpoint();
		}

		// Looked up after the resets, so spawns the spawners already put to sleep are not found.
		Poolable[] poolables = Object.FindObjectsOfType<Poolable>();
		for (int i = 0; i < poolables.Length; i++)
		{
			Poolable poolable = poolables[i];
			// Objects placed in the scene have no pool to go back to.
			if (poolable.resetForCheckPoint && poolable.pool && !poolable.ReadyForPull)
				poolable.ResetForPool();
		}
	}
}
