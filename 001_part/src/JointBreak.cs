/*
 * Leaves the hinge joint unbreakable by force and logs any break.
 */
using UnityEngine;

public class JointBreak : MonoBehaviour {
	void Start () {
		hingeJoint.breakForce = 0.0001f;
		hingeJoint.breakForce = float.PositiveInfinity;
	}
	
	void OnJointBreak(float breakForce){
		Debug.Log("A joint has just been broken!, force: " + breakForce);
	}
}
