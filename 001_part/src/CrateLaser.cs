/*
 * Stretches a laser between a start point and a crate edge once the edge drops to or below a
 * threshold height.
 */
using UnityEngine;

public class CrateLaser : MonoBehaviour
{
	public Transform crateEdge;
	public Transform laserStartPoint;
	public Transform yThresholdPoint;
	public Laser laser;
	void FixedUpdate () {
		if (crateEdge.position.y > yThresholdPoint.position.y)
			return;
		// Start x 2 and edge x 6 give centre 4 and x scale 4.
		float xPosition = (laserStartPoint.position.x + crateEdge.position.x) * .5f;
		laser.transform.position = new Vector3(xPosition,laser.transform.position.y,laser.transform.position.z);
		float xScale = Mathf.Abs(crateEdge.position.x - laserStartPoint.position.x);
		laser.transform.localScale = new Vector3(xScale,laser.transform.localScale.y,laser.transform.localScale.z);
	}
}
