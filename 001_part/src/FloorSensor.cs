/*
 * Counts the colliders overlapping the sensor, and FloorAhead holds while at least one remains.
 */
using UnityEngine;

public class FloorSensor : MonoBehaviour 
{
	private int floorCount;
	
	void OnTriggerEnter2D(Collider2D other)
	{		
		floorCount++;
	}
	
	void OnTriggerExit2D(Collider2D other)
	{	
		floorCount--;
	}
	
	public bool FloorAhead { get { return floorCount > 0; } }
}
