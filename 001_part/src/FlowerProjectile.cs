/*
 * Ignores trigger contact with its origin collider and handles every other hit as BasicProjectile
 * does.
 */
using UnityEngine;

public class FlowerProjectile : BasicProjectile
{
		public Collider2D origin;

		protected override void OnTriggerEnter2D (Collider2D other)
		{
				if (other == origin) {
						return;
				}
				base.OnTriggerEnter2D (other);
		}

}
