/*
 * Replaces the control areas found among the children with the assigned array once base Start has
 * filled them.
 */
using UnityEngine;

public class ControlAreaShareSpawner : Spawner 
{
	public SpawnerControlArea[] areas;

	public override void Start ()
	{
		base.Start ();
		controlAreas = areas;
	}
}
