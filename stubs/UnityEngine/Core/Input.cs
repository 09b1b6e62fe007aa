// Stand-in for the Unity engine's Input, KeyCode, Touch and TouchPhase (state set by the host).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> downNext = new HashSet<KeyCode>(), upNext = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 mousePositionValue;
		internal static Touch[] touchList = new Touch[0];
		internal static Vector2? pendingClick, click;

		internal static void Set(KeyCode key, bool value)
		{
			if (value ? keys.Add(key) : keys.Remove(key)) (value ? downNext : upNext).Add(key);
		}

		/// <summary>Down/up changes made since the last frame count during this frame only.</summary>
		internal static void BeginFrame()
		{
			down.UnionWith(downNext); downNext.Clear();
			up.UnionWith(upNext); upNext.Clear();
			click = pendingClick; pendingClick = null;
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); click = null; }
		internal static void Reset()
		{
			keys.Clear(); downNext.Clear(); upNext.Clear(); EndFrame();
			axes.Clear();
			mousePositionValue = Vector3.zero;
			touchList = new Touch[0];
			pendingClick = null;
		}

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		/// <summary>Value set by Host.SetAxis; unknown or empty names give 0.</summary>
		public static float GetAxis(string axisName) => axisName != null && axes.TryGetValue(axisName, out float v) ? v : 0f;

		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static Vector3 mousePosition => mousePositionValue;

		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
	}

	/// <summary>
	/// Only Began here; Unity's TouchPhase also has Moved, Stationary, Ended and Canceled.
	/// </summary>
	public enum TouchPhase { Began }

	/// <summary>Settable so the host can build touches.</summary>
	public struct Touch
	{
		/// <summary>
		/// Unity's Touch carries more than these three, such as deltaPosition and tapCount, which
		/// this stub lacks.
		/// </summary>
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32, A = 97, D = 100, F = 102, M = 109, S = 115,
		RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323,
	}
}
