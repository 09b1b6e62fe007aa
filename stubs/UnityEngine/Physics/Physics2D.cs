// Stand-in for the Unity engine's Physics2D and RaycastHit2D (plain 2D stepping, overlaps, raycasts).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider2D collider { get; internal set; }
		/// <summary>As in Unity: the hit collider's rigidbody transform if it has one, else the collider's.</summary>
		public Transform transform
		{
			get
			{
				Rigidbody2D rb = collider != null ? collider.attachedRigidbody : null;
				return rb != null ? rb.transform : collider != null ? collider.transform : null;
			}
		}

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>
		/// Gravity is fixed here and cannot be set, unlike Unity's Physics2D.gravity, which scripts
		/// can read and change (default (0, -9.81)).
		/// </summary>
		internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

		/// <summary>Colliders this close (or overlapping) count as touching.</summary>
		const float Skin = 0.01f;
		static readonly HashSet<Pair> ignored = new HashSet<Pair>();
		static Dictionary<Pair, Contact> touching = new Dictionary<Pair, Contact>();
		static List<Contact> touchingOrder = new List<Contact>();

		/// <summary>Nearest hit along the ray, triggers included (Unity 4); a ray starting inside a collider hits it at distance 0. A zero direction returns the first collider containing the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			bool atPoint = direction.sqrMagnitude < 1e-12f;
			Vector2 d = atPoint ? Vector2.zero : direction.normalized;
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Shape2D s = c.WorldShape();
				if (s == null) continue;
				float t;
				Vector2 n;
				if (atPoint) { if (!s.Contains(origin)) continue; t = 0f; n = Vector2.zero; }
				else if (!s.Ray(origin, d, distance, out t, out n)) continue;
				if (t >= best) continue;
				best = t;
				hit = new RaycastHit2D { point = origin + d * t, normal = n, distance = t, collider = c };
				if (atPoint) break;
			}
			return hit;
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			var p = new Pair(collider1, collider2);
			if (ignore) ignored.Add(p); else ignored.Remove(p);
		}

		/// <summary>Forget ignored pairs and contacts (for Host.Reset).</summary>
		internal static void Reset()
		{
			ignored.Clear();
			touching = new Dictionary<Pair, Contact>();
			touchingOrder = new List<Contact>();
		}

		static List<Collider2D> LiveColliders()
		{
			var list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (c.enabled) list.Add(c);
			return list;
		}

		/// <summary>One physics step, run by the frame loop after each FixedUpdate step: move bodies, push dynamic bodies out of solid colliders, then send trigger and collision messages.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Step(dt);

			var e = new List<Entry>();
			foreach (Collider2D c in LiveColliders())
			{
				Shape2D s = c.WorldShape();
				if (s == null) continue;
				Rigidbody2D rb = c.attachedRigidbody;
				e.Add(new Entry { c = c, rb = rb, s = s, go = c.gameObject, body = rb != null ? rb.gameObject : null });
			}

			for (int i = 0; i < e.Count; i++)
				for (int j = i + 1; j < e.Count; j++)
				{
					Entry a = e[i], b = e[j];
					// Overlaps are solved in one pass over the pairs, each dynamic body pushed
					// straight out along the axis of least overlap, with no bounce or friction;
					// Unity's solver iterates and applies physics materials.
					if (a.c.isTrigger || b.c.isTrigger || !(a.Dynamic || b.Dynamic) || !Shape2D.Near(a.s, b.s, 0f) || !Interacts(a, b)) continue;
					Vector2 n;
					float depth = Shape2D.Depth(a.s, b.s, out n);
					if (depth <= 0f) continue;
					if (a.Dynamic && b.Dynamic) { Push(e, a.rb, n, depth * 0.5f); Push(e, b.rb, -n, depth * 0.5f); }
					else if (a.Dynamic) Push(e, a.rb, n, depth);
					else Push(e, b.rb, -n, depth);
				}

			var now = new Dictionary<Pair, Contact>();
			var nowOrder = new List<Contact>();
			for (int i = 0; i < e.Count; i++)
				for (int j = i + 1; j < e.Count; j++)
				{
					Entry a = e[i], b = e[j];
					bool trigger = a.c.isTrigger || b.c.isTrigger;
					if (trigger ? a.rb == null && b.rb == null : !(a.Dynamic || b.Dynamic)) continue;
					if (!Shape2D.Near(a.s, b.s, Skin) || !Interacts(a, b)) continue;
					Vector2 n;
					if (Shape2D.Depth(a.s, b.s, out n) <= -Skin) continue;
					var k = new Contact { a = a, b = b, trigger = trigger, normal = n };
					k.point = (Vector2.Max(a.s.min, b.s.min) + Vector2.Min(a.s.max, b.s.max)) * 0.5f;
					now[new Pair(a.c, b.c)] = k;
					nowOrder.Add(k);
				}

			var messages = new List<Message>();
			foreach (Contact k in touchingOrder)
				if (!now.ContainsKey(new Pair(k.a.c, k.b.c)))
					k.Send(messages, k.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
			foreach (Contact k in nowOrder)
			{
				bool was = touching.ContainsKey(new Pair(k.a.c, k.b.c));
				// A collision that lasts gets no stay message in this stub, unlike Unity, which
				// also sends OnCollisionStay2D each step while the colliders keep touching.
				if (!was) k.Send(messages, k.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
				else if (k.trigger) k.Send(messages, "OnTriggerStay2D");
			}
			touching = now;
			touchingOrder = nowOrder;
			foreach (Message m in messages) Engine.Message(m.target, m.name, m.arg, SendMessageOptions.DontRequireReceiver, true);
		}

		/// <summary>Moves the dynamic bodies resting on rb (touching it from above last step) by its step, as friction would.</summary>
		internal static void Carry(Rigidbody2D rb, Vector2 step)
		{
			foreach (Contact k in touchingOrder)
			{
				if (k.trigger) continue;
				if (ReferenceEquals(k.b.rb, rb) && k.a.Dynamic && k.normal.y > 0.5f) k.a.rb.transform.position += (Vector3)step;
				else if (ReferenceEquals(k.a.rb, rb) && k.b.Dynamic && k.normal.y < -0.5f) k.b.rb.transform.position += (Vector3)step;
			}
		}

		static bool Interacts(Entry a, Entry b)
		{
			if (a.rb != null && ReferenceEquals(a.rb, b.rb)) return false;
			return !ignored.Contains(new Pair(a.c, b.c));
		}

		/// <summary>Moves the body by n * depth and drops its velocity part along -n.</summary>
		static void Push(List<Entry> e, Rigidbody2D rb, Vector2 n, float depth)
		{
			Vector2 d = n * depth;
			rb.transform.position += (Vector3)d;
			foreach (Entry x in e) if (ReferenceEquals(x.rb, rb)) x.s.Move(d);
			float vn = Vector2.Dot(rb.velocity, n);
			if (vn < 0f) rb.velocity -= n * vn;
		}

		sealed class Entry
		{
			internal Collider2D c;
			internal Rigidbody2D rb;
			internal Shape2D s;
			internal GameObject go, body;
			internal bool Dynamic { get { return rb != null && !rb.isKinematic; } }
		}

		struct Message
		{
			internal GameObject target;
			internal string name;
			internal object arg;
		}

		/// <summary>A touching pair; its objects were captured when found, so exits still reach the survivors of a destroy.</summary>
		sealed class Contact
		{
			internal Entry a, b;
			internal bool trigger;
			internal Vector2 normal, point;

			internal void Send(List<Message> messages, string name)
			{
				Side(messages, name, a, b, normal);
				Side(messages, name, b, a, -normal);
			}

			void Side(List<Message> messages, string name, Entry self, Entry other, Vector2 n)
			{
				object arg = other.c;
				if (!trigger)
				{
					var cp = new ContactPoint2D { point = point, normal = n };
					arg = new Collision2D(other.c, other.rb, new[] { cp });
				}
				messages.Add(new Message { target = self.go, name = name, arg = arg });
				if (self.body != null && !ReferenceEquals(self.body, self.go)) messages.Add(new Message { target = self.body, name = name, arg = arg });
			}
		}

		struct Pair : System.IEquatable<Pair>
		{
			readonly Collider2D a, b;
			internal Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
			public bool Equals(Pair o)
			{
				return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
			}
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
	}
}
