using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ordered waypoints for climbers, path movers and path flyers; they go to pathObjects[0] first.
/// </summary>
public class ClimberPath : MonoBehaviour
{
	public List<Transform> pathObjects;
}
