/*
 * Forces this object's rigidbody to be kinematic on every physics step.
 */
using UnityEngine;

public class DisablerTest : MonoBehaviour 
{
	void FixedUpdate()
	{
		rigidbody2D.isKinematic = true;
	}
}
