using UnityEngine;

/// <summary>
/// Moves a pooled object along a ClimberPath: first to firstGoal, then through pathObjects in
/// order; reaching the last point sends it back to its pool.
/// </summary>
public class ClimberPathMover : MonoBehaviour
{
	public float speed = 2;
	/// <summary>
	/// Embark sets it to the path's first point; ClimberPathMoverSpawner then sets the last point,
	/// so a mover spawned there runs one lap of a closed path.
	/// </summary>
	[HideInInspector] public Vector3 firstGoal;

	private ClimberPath path;
	private int pointIndex;
	private bool headingToFirstGoal;

	public void Embark(ClimberPath path)
	{
		this.path = path;
		pointIndex = 0;
		firstGoal = path.pathObjects[0].position;
		headingToFirstGoal = true;
	}

	void FixedUpdate()
	{
		if (!path)
			return;

		Vector3 goal = headingToFirstGoal ? firstGoal : path.pathObjects[pointIndex].position;
		if (!Helpers.StepTowards(transform, goal, speed))
			return;

		if (headingToFirstGoal)
		{
			headingToFirstGoal = false;
			return;
		}

		pointIndex++;
		if (pointIndex < path.pathObjects.Count)
			return;

		path = null;
		GetComponent<Poolable>().ResetForPool();
	}
}
