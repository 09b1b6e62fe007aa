/*
 * Each physics step, sends the distance to a target object as a Fabric event parameter on this
 * object.
 */
using UnityEngine;

public class RTPDistanceParameterSetter : MonoBehaviour 
{
	public string eventName;
	public string parameterName;
	public Transform distanceObject;

	void FixedUpdate()
	{
		float distance = Vector3.Distance(transform.position, distanceObject.position);
		Fabric.EventManager.Instance.SetParameter(eventName, parameterName, distance, gameObject);
	}
}
