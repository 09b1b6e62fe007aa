/*
 * Opens one map section and closes another once the piece hider reaches its opening state.
 * Activate restarts every scroll mover's open motion, saves the two sections, enables this
 * component and turns on the input blocker. FixedUpdate waits for the opening state, swaps the
 * sections once and disables itself.
 */
using UnityEngine;

public class MapSectionOpener : MonoBehaviour 
{
	public Transform shopNinja;
	private GameObject sectionToOpen;
	private GameObject sectionToClose;
	public MapInputBlocker mapInputBlocker;
	public MapPieceHider mapPieceHider;
	public PlatformMover[] scrollMovers;
	private Vector3 shopNinjaStartPosition;

	// Use this for initialization
	void Awake () 
	{
		// The shop character starts at this object's position and returns to its scene position
		// only while the shop section is open.
		shopNinjaStartPosition = shopNinja.position;
		shopNinja.position = transform.position;
	}
	
	void FixedUpdate () 
	{
		// The swap waits until the hider is opening, so the sections change while the map is
		// covered.
		if(mapPieceHider.CurrentState != MapPieceHider.State.opening)
		{
			return;
		}

		sectionToOpen.gameObject.SetActive(true);
		sectionToClose.gameObject.SetActive (false);
		if(sectionToOpen.GetComponent<Shop>())
		{
			shopNinja.position = shopNinjaStartPosition;
		}
		else
		{
			shopNinja.position = transform.position;
		}

		enabled = false;
	}

	public void Activate (GameObject openingObject, GameObject closingObject)
	{
		for (int i = 0; i < scrollMovers.Length;i++) 
		{
			PlatformMover mover = scrollMovers[i];
			// Each motion is reset before ActivateOpen, so every opening starts from the beginning
			// of its curve.
			mover.motion.ResetMotion();
			mover.ActivateOpen ();
		}

		sectionToOpen = openingObject;
		sectionToClose = closingObject;
		enabled = true;
		mapInputBlocker.Activate();
	}
}
