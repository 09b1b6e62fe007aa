/*
 * Places this object at the target plus offset every physics step.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	
	public bool useZ = true;
	
	void FixedUpdate() {
		if (!target) {
			return;
		}
		
		// With useZ off, this object keeps its own z.
		Vector3 followPos = useZ ? target.position : new Vector3(target.position.x, target.position.y, transform.position.z);
		transform.position = followPos + offset;
	}
}
