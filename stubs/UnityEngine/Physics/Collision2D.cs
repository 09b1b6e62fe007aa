// Stand-in for the Unity engine's Collision2D and ContactPoint2D (what OnCollisionEnter2D/Exit2D receive).
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(Collider2D other, Rigidbody2D otherBody, ContactPoint2D[] contacts)
		{
			collider = other;
			rigidbody = otherBody;
			this.contacts = contacts;
		}

		/// <summary>The other collider.</summary>
		public Collider2D collider { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
		/// <summary>As in Unity: the other rigidbody's object if it has one, else the other collider's.</summary>
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public ContactPoint2D[] contacts { get; private set; }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		/// <summary>Points from the other collider towards the receiver.</summary>
		public Vector2 normal { get; internal set; }
	}
}
