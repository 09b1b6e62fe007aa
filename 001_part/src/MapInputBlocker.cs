/*
 * Turns on an input blocking image when Activate is called, and turns it off once the map piece
 * hider goes back to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapInputBlocker : MonoBehaviour 
{
	public MapPieceHider mapPieceHider;
	private Image image;
	
	void Start ()
	{
		image = GetComponent <Image>();
	}
	
	void FixedUpdate () 
	{
		if(mapPieceHider.CurrentState == MapPieceHider.State.idle)
		{
			image.enabled = false;
			// Disables itself as well, so the idle check stops until the next Activate.
			enabled = false;
		}
	}
	
	public void Activate ()
	{
		enabled = true;
		image.enabled = true;
	}
}
