/*
 * Derives the MapPieceHider state from the PlatformMover's motion each physics step. The state is
 * idle when the motion is Off. It is appearing before openingTime and opening from openingTime on.
 */
using UnityEngine;

public class MapHiderStateController : MonoBehaviour 
{
	public float openingTime;

	private MapPieceHider mapPieceHider;
	private PlatformMover platformMover;

	// Use this for initialization
	void Start () 
	{
		mapPieceHider = GetComponent<MapPieceHider>();
		platformMover = GetComponent<PlatformMover>();
	}
	
	void FixedUpdate () 
	{

		MapPieceHider.State state = MapPieceHider.State.idle;
		if(!platformMover.motion.Off)
		{
			// For example, with an openingTime of 1.5, a motion time of 1.0 gives appearing and
			// 2.0 gives opening.
			state = platformMover.motion.MotionTime >= openingTime ? MapPieceHider.State.opening : MapPieceHider.State.appearing;
		}
		
		mapPieceHider.SetState (state);
	}
}
