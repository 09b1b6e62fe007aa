/*
 * Turns off the dust particle emission while the map piece hider is opening, and keeps it on in
 * every other state.
 */
using UnityEngine;

public class MapDustParticles : MonoBehaviour 
{
	public MapPieceHider mapPieceHider;

	void FixedUpdate () 
	{
		particleSystem.enableEmission = mapPieceHider.CurrentState != MapPieceHider.State.opening;
	}
}
