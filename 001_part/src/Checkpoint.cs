/*
 * Records the last checkpoint the player touched in a shared static and respawns the player there,
 * resetting registered objects.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public static Checkpoint currentCheckpoint;
	public bool startPoint;
	Ninja ninja;
	
	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	void OnTriggerEnter2D (Collider2D other) {
		// Switches itself off so it registers once; the signal method can re-enable its collider.
		enabled = false;
		collider2D.enabled = false;
		currentCheckpoint = this;
	}
	public void Respawn () {
		if (startPoint)
			Camera.main.GetComponent<ScoreManager>().ResetTime();
		ninja.Respawn(transform.position);
		ResetterForCheckpoint.ResetAll();
	}

	[Signal]
	void TurnCheckpointOn () {
		collider2D.enabled = true;
	}
}
