/*
 * A pipe intro that also makes the rigidbody kinematic when the delayed items switch on.
 */
using UnityEngine;

public class DumbPipeIntro : PipeIntro 
{
	protected override void ToggleDelayItems (bool activated)
	{
		base.ToggleDelayItems (activated);
		if (activated)
			rigidbody2D.isKinematic = true;
	}
}
