// Stand-in for the Unity engine's Collider2D, BoxCollider2D and CircleCollider2D (world shapes for the plain physics).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>The Rigidbody2D on this object or the nearest parent, as in Unity.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>World-space axis-aligned box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Shape2D s = WorldShape();
				float z = transform.position.z;
				if (s == null) return new Bounds(new Vector3(transform.position.x, transform.position.y, z), Vector3.zero);
				Vector2 c = (s.min + s.max) * 0.5f, size = s.max - s.min;
				return new Bounds(new Vector3(c.x, c.y, z), new Vector3(size.x, size.y, 0f));
			}
		}

		internal virtual Shape2D WorldShape() { return null; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal override Shape2D WorldShape()
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector2 h = size * 0.5f;
			var p = new Vector2[4];
			p[0] = m.MultiplyPoint3x4(new Vector3(center.x - h.x, center.y - h.y, 0f));
			p[1] = m.MultiplyPoint3x4(new Vector3(center.x + h.x, center.y - h.y, 0f));
			p[2] = m.MultiplyPoint3x4(new Vector3(center.x + h.x, center.y + h.y, 0f));
			p[3] = m.MultiplyPoint3x4(new Vector3(center.x - h.x, center.y + h.y, 0f));
			return new Shape2D(p, Vector2.zero, 0f);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		internal override Shape2D WorldShape()
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			float scale = Mathf.Max(((Vector2)m.MultiplyVector(Vector3.right)).magnitude, ((Vector2)m.MultiplyVector(Vector3.up)).magnitude);
			return new Shape2D(null, m.MultiplyPoint3x4(new Vector3(center.x, center.y, 0f)), radius * scale);
		}
	}

	/// <summary>A collider in world space: a convex polygon (p) or, when p is null, a circle (c, r).</summary>
	internal sealed class Shape2D
	{
		internal Vector2[] p;
		internal Vector2 c, min, max;
		internal float r;

		internal Shape2D(Vector2[] points, Vector2 centre, float radius)
		{
			p = points; c = centre; r = radius;
			if (p == null) { min = c - new Vector2(r, r); max = c + new Vector2(r, r); return; }
			min = max = p[0];
			Vector2 sum = Vector2.zero;
			foreach (Vector2 q in p) { min = Vector2.Min(min, q); max = Vector2.Max(max, q); sum += q; }
			c = sum / p.Length;
		}

		internal void Move(Vector2 d)
		{
			if (p != null) for (int i = 0; i < p.Length; i++) p[i] += d;
			c += d; min += d; max += d;
		}

		/// <summary>Outward unit normal of edge i (p[i] to p[i+1]), whatever the winding.</summary>
		Vector2 Normal(int i)
		{
			Vector2 e = p[(i + 1) % p.Length] - p[i];
			Vector2 n = new Vector2(e.y, -e.x).normalized;
			return Vector2.Dot(n, c - p[i]) > 0f ? -n : n;
		}

		void Project(Vector2 axis, out float lo, out float hi)
		{
			if (p == null) { float d = Vector2.Dot(c, axis); lo = d - r; hi = d + r; return; }
			lo = hi = Vector2.Dot(p[0], axis);
			for (int i = 1; i < p.Length; i++) { float d = Vector2.Dot(p[i], axis); if (d < lo) lo = d; if (d > hi) hi = d; }
		}

		void Axes(List<Vector2> axes, Shape2D other)
		{
			if (p != null) { for (int i = 0; i < p.Length; i++) axes.Add(Normal(i)); return; }
			Vector2 q = other.c;
			if (other.p != null)
				foreach (Vector2 v in other.p) if ((v - c).sqrMagnitude < (q - c).sqrMagnitude) q = v;
			Vector2 d = c - q;
			axes.Add(d.sqrMagnitude > 1e-12f ? d.normalized : Vector2.up);
		}

		internal bool Contains(Vector2 q)
		{
			if (p == null) return (q - c).sqrMagnitude <= r * r;
			for (int i = 0; i < p.Length; i++) if (Vector2.Dot(Normal(i), q - p[i]) > 0f) return false;
			return true;
		}

		/// <summary>Cheap test on the boxes around both shapes: closer than gap on both axes.</summary>
		internal static bool Near(Shape2D a, Shape2D b, float gap)
		{
			return a.min.x - gap < b.max.x && b.min.x - gap < a.max.x && a.min.y - gap < b.max.y && b.min.y - gap < a.max.y;
		}

		/// <summary>Smallest overlap along the separating axes (negative: the gap); n is the direction that pushes a out of b.</summary>
		internal static float Depth(Shape2D a, Shape2D b, out Vector2 n)
		{
			var axes = new List<Vector2>(8);
			a.Axes(axes, b);
			b.Axes(axes, a);
			float best = float.MaxValue;
			n = Vector2.up;
			foreach (Vector2 axis in axes)
			{
				float alo, ahi, blo, bhi;
				a.Project(axis, out alo, out ahi);
				b.Project(axis, out blo, out bhi);
				float up = bhi - alo, down = ahi - blo;
				float o = Mathf.Min(up, down);
				if (o < best) { best = o; n = up < down ? axis : -axis; }
			}
			return best;
		}

		/// <summary>Ray from o along unit d; a ray starting inside hits at t = 0 with normal -d.</summary>
		internal bool Ray(Vector2 o, Vector2 d, float maxDist, out float t, out Vector2 n)
		{
			t = 0f; n = -d;
			if (p == null)
			{
				Vector2 m = o - c;
				float cc = m.sqrMagnitude - r * r;
				if (cc <= 0f) return true;
				float b = Vector2.Dot(m, d), disc = b * b - cc;
				if (b > 0f || disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				if (t > maxDist) return false;
				n = (o + d * t - c).normalized;
				return true;
			}
			float tIn = 0f, tOut = maxDist;
			for (int i = 0; i < p.Length; i++)
			{
				Vector2 en = Normal(i);
				float num = Vector2.Dot(en, p[i] - o), den = Vector2.Dot(en, d);
				if (den == 0f) { if (num < 0f) return false; continue; }
				float s = num / den;
				if (den < 0f) { if (s > tIn) { tIn = s; n = en; } }
				else if (s < tOut) tOut = s;
				if (tIn > tOut) return false;
			}
			t = tIn;
			return true;
		}
	}
}
