using UnityEngine;

/// <summary>
/// Waypoint marker that a Bird flies to in list order.
/// </summary>
public class BirdTargetPoint : MonoBehaviour
{
	
}
