using UnityEngine;

/// <summary>
/// Enemy crawling along a ClimberPath: pathObjects[0] first, then in order, round again after the
/// last point. It turns its right axis along the way. SetInverts mirrors the path about the path
/// object's position on x and/or y (e.g. a path round a block centred on it is then run the other
/// way), and the climber's body is flipped with it so it keeps to the same side of the wall.
/// </summary>
public class Climber : Enemy
{
	public float speed = 2;

	private ClimberPath path;
	private int pointIndex;
	private bool invertX;
	private bool invertY;

	public void Embark(ClimberPath path)
	{
		this.path = path;
		pointIndex = 0;
	}

	public void SetInverts(bool invertX, bool invertY)
	{
		this.invertX = invertX;
		this.invertY = invertY;
	}

	void FixedUpdate()
	{
		// Moved by its transform, so the body stays kinematic (WakeUp and hurt recovery make it
		// dynamic).
		rigidbody2D.isKinematic = true;

		if (Hurting || !path || path.pathObjects.Count < 1)
			return;

		Vector3 goal = PathPoint(pointIndex);
		Vector2 direction = goal - transform.position;
		if (direction.sqrMagnitude > 0.000001f)
		{
			transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
			// One mirrored axis reverses the path's turning sense, so the body flips to stay on the
			// wall side.
			if (invertX != invertY)
				transform.Rotate(Vector3.right * 180);
		}

		if (Helpers.StepTowards(transform, goal, speed))
			pointIndex = (pointIndex + 1) % path.pathObjects.Count;
	}

	private Vector3 PathPoint(int index)
	{
		Vector3 point = path.pathObjects[index].position;
		Vector3 center = path.transform.position;

		if (invertX)
			point.x = 2 * center.x - point.x;

		if (invertY)
			point.y = 2 * center.y - point.y;

		return point;
	}
}
