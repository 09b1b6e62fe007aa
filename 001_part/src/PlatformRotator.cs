using UnityEngine;

/// <summary>
/// Turns the object about z from its start rotation by the motion's curve value, in degrees.
/// </summary>
public class PlatformRotator : MonoBehaviour 
{
	public CurveTicker motion;
	
	private Quaternion startRotation;
	
	void Start()
	{
		startRotation = transform.localRotation;
	}
	
	void FixedUpdate()
	{
		motion.Tick();
		transform.localRotation = startRotation * Quaternion.Euler(0, 0, motion.Value);
	}
}
