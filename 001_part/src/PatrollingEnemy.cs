using UnityEngine;

/// <summary>
/// Walker that goes back and forth along the way it faces (right unless turned 180 degrees about
/// y). It turns round when it runs into a wall ahead, and when the FloorSensor among its children
/// (a trigger placed ahead of its feet) loses the floor. It walks through its Mover when it has one
/// (held still while a PipeIntro keeps the Mover off), else by setting its velocity.
/// </summary>
public class PatrollingEnemy : Enemy
{
	public float speed = 2;

	private FloorSensor floorSensor;
	private Mover mover;
	private bool floorWasAhead;

	protected bool FacingRight { get { return transform.right.x >= 0; } }

	public override void Start()
	{
		base.Start();
		floorSensor = GetComponentInChildren<FloorSensor>();
		mover = GetComponent<Mover>();
	}

	public override void WakeUp()
	{
		base.WakeUp();
		floorWasAhead = false;
		// A walker launched from a pipe plays its intro on every spawn.
		PipeIntro pipeIntro = GetComponent<PipeIntro>();
		if (pipeIntro)
			pipeIntro.Reset();
	}

	protected virtual void FixedUpdate()
	{
		if (Hurting)
		{
			if (!mover)
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
			return;
		}

		if (floorSensor)
		{
			// Only losing the floor turns it, so while falling (no floor at all) it keeps its way.
			bool floorAhead = floorSensor.FloorAhead;
			if (floorWasAhead && !floorAhead)
				Turn();
			floorWasAhead = floorAhead;
		}

		Walk();
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (!enabled || Hurting || collision.gameObject.tag == "Player")
			return;

		foreach (ContactPoint2D contact in collision.contacts)
		{
			// A wall touches it from the side it walks to; floor contacts have an upright normal.
			bool sideContact = Mathf.Abs(contact.normal.x) > 0.7f;
			bool ahead = (contact.point.x > transform.position.x) == FacingRight;
			if (sideContact && ahead)
			{
				Turn();
				return;
			}
		}
	}

	private void Turn()
	{
		transform.rotation = Helpers.LookRotation(Vector3.up, !FacingRight);
		Walk();
	}

	private void Walk()
	{
		float direction = FacingRight ? 1 : -1;

		if (mover)
		{
			if (mover.enabled)
				mover.MoveHorizontally(direction);
		}
		else
		{
			rigidbody2D.velocity = new Vector2(direction * speed, rigidbody2D.velocity.y);
		}
	}
}
