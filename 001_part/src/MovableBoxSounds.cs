/*
 * Plays start and stop sounds as a box begins and ends sliding on ground, and impact sounds chosen
 * by its speed before a collision. Grounding counts contacts and clears ungroundTime after the
 * last contact ends, so brief bounces keep the slide sound going.
 */
using UnityEngine;

public class MovableBoxSounds : MonoBehaviour 
{
	public string moveSoundStart;
	public string moveSoundStop;
	public string smallCollisionSound;
	public string bigCollisionSound;
	public float smallCollisionSpeed = 3.0f;
	public float bigCollisionSpeed = 5.0f;
	public float moveSpeedStartThreshold = 0.1f;
	public float ungroundTime = 0.3f;

	Vector2 oldVelocity;
	int collisions;
	bool soundPlaying;
	bool grounded;

	public float HorizontalSpeed { get { return Mathf.Abs(rigidbody2D.velocity.x); } }

	void FixedUpdate()
	{
		if(!soundPlaying)
		{	
			if(grounded && HorizontalSpeed >= moveSpeedStartThreshold)
			{
				SoundManager.PlayParentedSound(moveSoundStart, gameObject);
				soundPlaying = true;
			}
		}
		else if(!grounded || HorizontalSpeed < moveSpeedStartThreshold)
		{
			SoundManager.PlayParentedSound(moveSoundStop, gameObject);
			soundPlaying = false;
		}

		// Stored so a collision can use the speed from before the impact changed it.
		oldVelocity = rigidbody2D.velocity;
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
        collisions++;
		
        if (collisions > 0) 
		{
            CancelInvoke();
            grounded = true;
        }

		// For example, a speed of 4 lies between 3 and 5, so the small collision sound plays.
		if (oldVelocity.magnitude >= bigCollisionSpeed)
		{
			SoundManager.PlayParentedSound(bigCollisionSound, gameObject);
		}
		else if (oldVelocity.magnitude >= smallCollisionSpeed) 
		{
			SoundManager.PlayParentedSound(smallCollisionSound, gameObject);
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		collisions--;
		
		if (collisions < 1) 
			Invoke("DisableGrounding", ungroundTime);
	}

	void DisableGrounding()
	{
		grounded = false;
	}
}
