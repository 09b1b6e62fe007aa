/*
 * Takes its motion from an assigned PlatformMover instead of one on this object; signals switch
 * the component on and off.
 */
using UnityEngine;

public class ManualPlatformMoverSounds : PlatformMoverSounds 
{
	public PlatformMover platformMover;

	protected override void GetMotion()
	{
		motion = platformMover.motion;
	}

	[Signal]
	void Disable()
	{
		enabled = false;
	}

	[Signal]
	void Enable()
	{
		enabled = true;
	}
}
