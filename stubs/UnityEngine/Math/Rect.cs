// Stand-in for the Unity engine's Rect and Bounds (axis-aligned rectangles and boxes).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		float m_x, m_y, m_w, m_h;

		public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_w = width; m_h = height; }

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_w; } set { m_w = value; } }
		public float height { get { return m_h; } set { m_h = value; } }
		public float xMin { get { return m_x; } set { float xm = xMax; m_x = value; m_w = xm - m_x; } }
		public float yMin { get { return m_y; } set { float ym = yMax; m_y = value; m_h = ym - m_y; } }
		public float xMax { get { return m_x + m_w; } set { m_w = value - m_x; } }
		public float yMax { get { return m_y + m_h; } set { m_h = value - m_y; } }

		/// <summary>Min edges inclusive, max edges exclusive (Unity's rule).</summary>
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;

		public static bool operator ==(Rect a, Rect b) => a.m_x == b.m_x && a.m_y == b.m_y && a.m_w == b.m_w && a.m_h == b.m_h;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => m_x.GetHashCode() ^ (m_w.GetHashCode() << 2) ^ (m_y.GetHashCode() >> 2) ^ (m_h.GetHashCode() >> 1);
		public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_w, m_h);
	}

	[Serializable]
	public struct Bounds
	{
		Vector3 m_Center, m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 min => m_Center - m_Extents;
		public Vector3 max => m_Center + m_Extents;

		public override bool Equals(object o) => o is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
		public override int GetHashCode() => m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
		public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
	}
}
