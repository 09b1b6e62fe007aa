/*
 * Reads the curve motion from a PlatformRotator on this object.
 */
using UnityEngine;

public class PlatformRotatorSounds : PlatformMoverSounds
{
	protected override void GetMotion()
	{
		motion = GetComponent<PlatformRotator>().motion;
	}
}
