using UnityEngine;

/// <summary>
/// Flying enemy that follows a ClimberPath: pathObjects[0] first, then in order, round again after
/// the last point, facing the way it flies.
/// </summary>
public class PathFlyer : Enemy
{
	public float speed = 3;

	private ClimberPath path;
	private int pointIndex;

	public void Embark(ClimberPath path)
	{
		this.path = path;
		pointIndex = 0;
	}

	void FixedUpdate()
	{
		// Moved by its transform, so the body stays kinematic (WakeUp and hurt recovery make it
		// dynamic).
		rigidbody2D.isKinematic = true;

		if (Hurting || !path || path.pathObjects.Count < 1)
			return;

		Vector3 goal = path.pathObjects[pointIndex].position;

		if (Mathf.Abs(goal.x - transform.position.x) > 0.01f)
			transform.rotation = Helpers.LookRotation(Vector3.up, goal.x > transform.position.x);

		if (Helpers.StepTowards(transform, goal, speed))
			pointIndex = (pointIndex + 1) % path.pathObjects.Count;
	}
}
