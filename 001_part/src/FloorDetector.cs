using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger sensor under a mover's feet: remembers the floor it stands on, the most recently
/// touched solid collider still touching, and null in the air.
/// </summary>
public class FloorDetector : MonoBehaviour
{
	public LayerMask floorLayers = -1;

	List<Collider2D> floors = new List<Collider2D>();

	public Transform Floor
	{
		get
		{
			// Floors switched off or destroyed while touched send no exit, so they are dropped here.
			for (int i = floors.Count - 1; i >= 0; i--)
			{
				Collider2D floor = floors[i];
				if (floor && floor.enabled && floor.gameObject.activeInHierarchy)
					return floor.transform;
				floors.RemoveAt(i);
			}
			return null;
		}
	}

	public bool Grounded
	{
		get { return Floor; }
	}

	public void ResetFloor()
	{
		floors.Clear();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		AddFloor(other);
	}

	/// <summary>
	/// Finds the floor again after ResetFloor while still standing on it.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		AddFloor(other);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		floors.Remove(other);
	}

	void OnDisable()
	{
		ResetFloor();
	}

	void AddFloor(Collider2D other)
	{
		if (other.isTrigger || floors.Contains(other) || (floorLayers.value & (1 << other.gameObject.layer)) == 0)
			return;
		// The mover's own colliders are not floors.
		for (Transform t = transform; t; t = t.parent)
		{
			if (other.transform == t)
				return;
		}
		floors.Add(other);
	}
}
