using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
	public float moveXAmount, moveXSpeed;
	public float moveYAmount, moveYSpeed;

	private Vector3 startPosition;
	private int directionY = 1;
	private int directionX = 1;

	void Start () {
		startPosition = transform.position;
	}
	
	/// <summary>
	/// Each axis reverses once the platform is at least its amount away from the start; the
	/// distance covers both axes, so moving along both affects both turns.
	/// </summary>
	void FixedUpdate () 
	{
		transform.position += directionX * Time.fixedDeltaTime * Vector3.right * moveXSpeed;
		if (Vector3.Distance(transform.position, startPosition) >= moveXAmount)
			directionX *= -1;
		
		transform.position += directionY * Time.fixedDeltaTime * Vector3.up * moveYSpeed;
		if (Vector3.Distance(transform.position, startPosition) >= moveYAmount)
			directionY *= -1;
	}
}
