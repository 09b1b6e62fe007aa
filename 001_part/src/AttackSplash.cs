/*
 * Places this trigger and enables it for lifeTime seconds, hurting every enemy that enters it with
 * 0.5 while it is enabled.
 */
using UnityEngine;

public class AttackSplash : MonoBehaviour {

	public float lifeTime = 0.1f;
	
	void OnTriggerEnter2D (Collider2D other) {
		var enemy = other.GetComponent<Enemy>();
		if (enemy)
		{
			enemy.Hurt(.5f, true, true);
		}
	}

	public void Activate(Vector3 position)
	{
		transform.position = position;
		collider2D.enabled = true;
		// A repeated Activate restarts the timer instead of letting an earlier call switch it off
		// early.
		CancelInvoke("Deactivate");
		Invoke("Deactivate", lifeTime);
	}

	private void Deactivate()
	{
		collider2D.enabled = false;
	}
}
