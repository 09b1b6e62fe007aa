using UnityEngine;

/// <summary>
/// Trigger area under a Spawner; Occupied while a collider tagged "Player" is inside it.
/// </summary>
public class SpawnerControlArea : MonoBehaviour
{
	private int playerColliders;

	public bool Occupied { get { return playerColliders > 0; } }

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
			playerColliders++;
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Counted, so leaving with one of several hero colliders keeps the area occupied.
		if (other.tag == "Player" && playerColliders > 0)
			playerColliders--;
	}

	void OnDisable()
	{
		playerColliders = 0;
	}
}
