/*
 * Any collider entering this trigger sets forceShooting on every listed shooter.
 */
using UnityEngine;

public class ShootingEnemyFireTrigger : MonoBehaviour
{
		public PatrollingShootingEnemy[] shooters;

		void OnTriggerEnter2D (Collider2D other)
		{
				foreach (PatrollingShootingEnemy shooter in shooters) {
						shooter.forceShooting = true;
				}
		}
}
