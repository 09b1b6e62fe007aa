/*
 * Enables this trigger only while the ninja is going for an attack, and hurts each enemy it
 * touches except one whose AttackTarget matches the ninja's target at the start of the attack.
 * EnemyAttacked then stays true for enemyAttackedTime seconds after the latest hit.
 */
using UnityEngine;

public class AttackPathEnemyDestroyer : MonoBehaviour {

	public Ninja ninja;

	public bool EnemyAttacked { get { return enemyAttacked; } }
	
	public float enemyAttackedTime = 0.1f;

	private Transform forbiddenEnemy;
	
	private bool ninjaWasGoingForAttack;
	private bool enemyAttacked;

	void FixedUpdate()
	{
		collider2D.enabled = ninja.GoingForAttack;
		if (!ninjaWasGoingForAttack && ninja.GoingForAttack)
		{
			// Captured only on the step the attack begins, so it does not change during that
			// attack.
			forbiddenEnemy = ninja.AttackTarget;
		}
		ninjaWasGoingForAttack = ninja.GoingForAttack;
	}

	void OnTriggerEnter2D(Collider2D other) {
		var enemy = other.GetComponent<Enemy>();
		if (enemy && enemy.AttackTarget != forbiddenEnemy)
		{
			enemy.Hurt(0f, true, false);
			enemyAttacked = true;
			// Cancels every pending invoke on this behaviour, so each hit restarts the window:
			// with hits at 0 and 0.05 s and the default 0.1, the flag clears at 0.15 s.
			CancelInvoke();
			Invoke("ResetEnemyAttacked", enemyAttackedTime);
		}
	}

	private void ResetEnemyAttacked()
	{
		enemyAttacked = false;
	}
}
