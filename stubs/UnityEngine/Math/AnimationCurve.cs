// Stand-in for the Unity engine's AnimationCurve and Keyframe (Hermite curves from keys and tangents).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Keys sorted by time; between two keys a cubic Hermite segment from the left key's outTangent
	/// to the right key's inTangent; clamped to the end values outside the keys.</summary>
	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public AnimationCurve() { }

		/// <summary>A copy of the keys; assigning replaces them (sorted by time).</summary>
		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((p, q) => p.time.CompareTo(q.time));
			}
		}

		public int length => m_Keys.Count;

		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0;
			if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0) return k1.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			// A step when either tangent is infinite (Unity's "constant" tangents).
			if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
			return (2 * t3 - 3 * t2 + 1) * k0.value + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * k1.value + (t3 - t2) * m1;
		}
	}
}
