/*
 * Relays animation events: the death event splits the cockpit into pieces at once, and another
 * event activates the black spirit.
 */
using UnityEngine;

public class CoreCockpitAnimationEvents : MonoBehaviour
{
	public CoreBlackSpirit blackSpirit;
	public CoreCockpit cockpit;
	public SplitToPieces splitToPieces;

	public void Die()
	{
		splitToPieces.Activate(0);
	}

	public void ActivateBlackSpirit()
	{
		blackSpirit.Activate();
	}
}
