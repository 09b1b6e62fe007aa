/*
 * Kills the ninja when anything enters this trigger during an attack.
 */
using UnityEngine;

public class EnemyDestroyer : MonoBehaviour {

	public Ninja ninja;

	void OnTriggerEnter2D(Collider2D other) {
		if (ninja.GoingForAttack)
			ninja.Kill();
	}
}
