// Stand-in for the Unity engine's Input, KeyCode, Touch and TouchPhase (state set by the host).
using System;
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
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Key(name));

		/// <summary>Unity's key names: "a", "1", "left", "escape", "space", "left shift", ...</summary>
		static KeyCode Key(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
			if (n == "enter") n = "return";
			if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		/// <summary>Value set by Host.SetAxis; unknown or empty names give 0.</summary>
		public static float GetAxis(string axisName) => axisName != null && axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static Vector3 mousePosition => mousePositionValue;

		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static Touch GetTouch(int index) => touchList[index];
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>Settable so the host can build touches.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
	}
}
