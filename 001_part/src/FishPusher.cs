/*
 * Gives each fish that enters its trigger an impulse of force. Signals switch the trigger on, off,
 * or off after disableDelay.
 */
using UnityEngine;

public class FishPusher : MonoBehaviour 
{
	public Vector2 force;
	public float disableDelay = 0.5f;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		Fish fish = other.GetComponent<Fish>();
		
		if(fish)
		   Helpers.AddImpulseForce(fish.rigidbody2D, force);
	}
	
	[Signal]
	private void Disable()
	{
		collider2D.enabled = false;
	}
	
	[Signal]
	private void Activate()
	{
		collider2D.enabled = true;
	}
	
	[Signal]
	private void DisableWithDelay()
	{
		Invoke("Disable", disableDelay);
	}
}
