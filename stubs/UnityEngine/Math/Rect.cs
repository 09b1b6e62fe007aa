// Stand-in for the Unity engine's Rect and Bounds (axis-aligned rectangles and boxes).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float x { get; }
		public float y { get; }
		public float width { get; }
		public float height { get; }

		/// <summary>Min edges inclusive, max edges exclusive (Unity's rule).</summary>
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	[Serializable]
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 center { get; }
		public Vector3 extents { get; }
		public Vector3 size => extents * 2f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}
}
