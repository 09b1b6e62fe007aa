// Stand-in for the Unity engine's Rigidbody2D (plain velocity integration, stepped by Physics2D.Simulate).
namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		/// <summary>Kinematic bodies get no gravity, forces or velocity motion; only MovePosition or the transform moves them.</summary>
		public bool isKinematic;
		public bool fixedAngle;

		Vector2 force;
		Vector2? moveTo;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>Force: added as force * dt at the next step. Impulse: velocity += impulse now.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic) return;
			if (mode == ForceMode2D.Impulse) velocity += force;
			else this.force += force;
		}

		/// <summary>Moves the body to the position at the next physics step; a kinematic body carries the dynamic bodies resting on it.</summary>
		public void MovePosition(Vector2 position)
		{
			moveTo = position;
		}

		internal void Step(float dt)
		{
			if (moveTo.HasValue)
			{
				Vector2 step = moveTo.Value - position;
				position = moveTo.Value;
				moveTo = null;
				if (isKinematic) Physics2D.Carry(this, step);
			}
			if (isKinematic) { force = Vector2.zero; return; }
			velocity += (Physics2D.gravity * gravityScale + force) * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}
}
