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
	/// Each axis reverses once the platform is at least its amount away from the start along that
	/// axis.
	/// </summary>
	void FixedUpdate () 
	{
		transform.position += directionX * Time.fixedDeltaTime * Vector3.right * moveXSpeed;
		if (Mathf.Abs(transform.position.x - startPosition.x) >= moveXAmount)
			directionX *= -1;
		
		transform.position += directionY * Time.fixedDeltaTime * Vector3.up * moveYSpeed;
		if (Mathf.Abs(transform.position.y - startPosition.y) >= moveYAmount)
			directionY *= -1;
	}
}
