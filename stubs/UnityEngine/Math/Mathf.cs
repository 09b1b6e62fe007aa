// Stand-in for the Unity engine's Mathf and Random (float maths helpers and a seedable random source).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int v) => Math.Abs(v);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		/// <summary>1 for zero and positive values, as in Unity.</summary>
		public static float Sign(float f) => f >= 0 ? 1f : -1f;
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);

		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
		/// <summary>Shortest signed difference from current to target, in -180..180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float d = Repeat(target - current, 360f);
			if (d > 180f) d -= 360f;
			return d;
		}

		/// <summary>Critically damped spring towards target over Time.deltaTime (Unity's formula; never overshoots).</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float deltaTime = Time.deltaTime;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (target - current > 0f == output > target)
			{
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}

	/// <summary>One shared random source; setting <see cref="seed"/> restarts it.</summary>
	public static class Random
	{
		static int currentSeed = Environment.TickCount;
		static System.Random rng = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		/// <summary>0..1, both ends included.</summary>
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>min..max-1; min when max &lt;= min.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
