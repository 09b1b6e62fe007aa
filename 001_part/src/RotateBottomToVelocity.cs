using UnityEngine;

/// <summary>
/// While a launched body falls, turns its bottom toward the velocity so it comes down feet first;
/// on landing it stands upright again and switches off until Reset.
/// </summary>
public class RotateBottomToVelocity : MonoBehaviour 
{
	public float lerpSpeed = 10;
	
	private bool falling;
	
	void FixedUpdate()
	{
		Vector2 velocity = rigidbody2D.velocity;
		
		if(velocity.y < 0)
		{
			falling = true;
			Quaternion target = Helpers.LookRotation(-velocity, FacingRight);
			transform.rotation = Quaternion.Lerp(transform.rotation, target, lerpSpeed * Time.fixedDeltaTime);
			return;
		}
		
		// A fall that has stopped is a landing.
		if(falling)
		{
			StandUpright();
			enabled = false;
		}
	}
	
	private bool FacingRight
	{
		get { return transform.forward.z >= 0; }
	}
	
	private void StandUpright()
	{
		transform.rotation = Helpers.LookRotation(Vector3.up, FacingRight);
	}
	
	/// <summary>
	/// Stands the body upright and turns it on for the next launch.
	/// </summary>
	public void Reset()
	{
		StandUpright();
		falling = false;
		enabled = true;
	}
}
