using UnityEngine;

/// <summary>
/// Flying enemy moved by two CurveTickers: its position is its start position (where it was spawned
/// or placed) plus xMotion's value on x and yMotion's on y. A ticker with an empty curve adds
/// nothing.
/// </summary>
public class PatrollingFlyer : Enemy
{
	public CurveTicker xMotion = new CurveTicker();
	public CurveTicker yMotion = new CurveTicker();

	private Vector3 startPosition;

	public override void Start()
	{
		base.Start();
		startPosition = transform.position;
	}

	public override void WakeUp()
	{
		base.WakeUp();
		// Pooler.SpawnFromPool places the flyer before waking it.
		startPosition = transform.position;
		xMotion.ResetMotion();
		yMotion.ResetMotion();
	}

	/// <summary>
	/// Starts both motions at random points of their curves.
	/// </summary>
	public void RandomizeStartPosition()
	{
		if (HasCurve(xMotion))
			xMotion.RandomizeTime();

		if (HasCurve(yMotion))
			yMotion.RandomizeTime();
	}

	void FixedUpdate()
	{
		// Moved by its transform, so the body stays kinematic (WakeUp and hurt recovery make it
		// dynamic).
		rigidbody2D.isKinematic = true;

		if (Hurting)
			return;

		Vector3 position = startPosition + new Vector3(Offset(xMotion), Offset(yMotion), 0);

		if (Mathf.Abs(position.x - transform.position.x) > 0.001f)
			transform.rotation = Helpers.LookRotation(Vector3.up, position.x > transform.position.x);

		transform.position = position;
	}

	private static float Offset(CurveTicker motion)
	{
		if (!HasCurve(motion))
			return 0;

		motion.Tick();
		return motion.Value;
	}

	private static bool HasCurve(CurveTicker motion)
	{
		return motion.curve != null && motion.curve.length > 0;
	}
}
