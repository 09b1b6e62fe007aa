/*
 * Moves the camera sideways once at Awake, so the screen's left edge lines up with
 * leftEdgeObject's x in world space.
 */
using UnityEngine;

public class MapCameraPositionSetter : MonoBehaviour 
{
	public Transform leftEdgeObject;
	
	void Awake () 
	{
		Vector3 currentPosition = camera.ScreenToWorldPoint (new Vector3 (0.0f, 0.5f, 0.0f));
		Vector3 translation = leftEdgeObject.position - currentPosition;
		// Only the x of the offset is applied, so the camera's height and depth stay the same.
		transform.position += translation.x * Vector3.right;
	}
}
