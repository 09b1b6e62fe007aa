using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aim area under the hero: while a gamepad is in use it turns toward the right stick, and it
/// keeps the enemies inside its trigger so the closest living one can be targeted.
/// </summary>
public class GamepadTriggerAreaRotator : MonoBehaviour
{
	public float stickDeadZone = 0.2f;

	List<Enemy> enemies = new List<Enemy>();

	void Update()
	{
		if (!GamepadInputManager.GamepadOn)
			return;

		Vector2 stick = GamepadInputManager.RightStick;
		if (stick.magnitude < stickDeadZone)
			return;

		transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(stick.y, stick.x) * Mathf.Rad2Deg);
	}

	/// <summary>
	/// Emptied before each physics step, which refills it through OnTriggerStay2D.
	/// </summary>
	void FixedUpdate()
	{
		enemies.Clear();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// Enemy boxes are children of the enemy.
		Enemy enemy = other.GetComponent<Enemy>();
		if (!enemy && other.transform.parent)
			enemy = other.transform.parent.GetComponent<Enemy>();

		if (enemy && !enemies.Contains(enemy))
			enemies.Add(enemy);
	}

	/// <summary>
	/// The living enemy in the area closest to the hero, or null.
	/// </summary>
	public Enemy GetClosestEnemy()
	{
		Enemy closest = null;
		float closestDistance = float.MaxValue;
		for (int i = 0; i < enemies.Count; i++)
		{
			Enemy enemy = enemies[i];
			if (!enemy || !enemy.gameObject.activeInHierarchy || enemy.Dying || enemy.Dead)
				continue;

			float distance = Vector3.Distance(transform.position, enemy.transform.position);
			if (distance < closestDistance)
			{
				closestDistance = distance;
				closest = enemy;
			}
		}
		return closest;
	}
}
