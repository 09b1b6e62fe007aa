/*
 * Moves the belt by speed along its right axis each step and then puts it back where it started,
 * so touching bodies are carried along; a signal stops it.
 */
using UnityEngine;

public class ConveyorBelt : MonoBehaviour
{
	public float speed = 2;
	void FixedUpdate () {
		Vector2 direction = new Vector2(transform.right.x, transform.right.y);
		rigidbody2D.position -= direction * speed * Time.fixedDeltaTime;
		rigidbody2D.MovePosition(rigidbody2D.position + direction * speed * Time.fixedDeltaTime);
	}
	[Signal]
	void Disable () {
		enabled = false;
	}
}
