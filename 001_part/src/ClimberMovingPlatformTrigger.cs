using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger on a moving platform: climbers and path movers inside it become its children, so they
/// ride the platform, and get their old parent back when they leave or the collider is switched
/// off.
/// </summary>
public class ClimberMovingPlatformTrigger : MonoBehaviour
{
	private Dictionary<Transform, Transform> riders;
	private List<Transform> leaving;

	void Awake()
	{
		riders = new Dictionary<Transform, Transform>();
		leaving = new List<Transform>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.GetComponent<Climber>() && !other.GetComponent<ClimberPathMover>())
			return;

		if (riders.ContainsKey(other.transform))
			return;

		riders[other.transform] = other.transform.parent;
		other.transform.parent = transform;
	}

	void OnTriggerExit2D(Collider2D other)
	{
		Release(other.transform);
	}

	void FixedUpdate()
	{
		// A disabled collider or a pooled rider sends no exit, so those riders are let go here.
		foreach (Transform rider in riders.Keys)
		{
			if (!collider2D.enabled || !rider || !rider.gameObject.activeInHierarchy)
				leaving.Add(rider);
		}

		for (int i = 0; i < leaving.Count; i++)
		{
			Release(leaving[i]);
		}

		leaving.Clear();
	}

	void Release(Transform rider)
	{
		Transform oldParent;
		if (!riders.TryGetValue(rider, out oldParent))
			return;

		riders.Remove(rider);
		if (rider)
			rider.parent = oldParent;
	}
}
