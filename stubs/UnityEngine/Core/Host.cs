// Stand-in only (no Unity counterpart): the host's handle on the engine stand-in, plus the engine's Time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Called by tests and the example, never by the game.</summary>
	public static class Host
	{
		public static List<string> Log { get; } = new List<string>();
		public static List<string> OpenedURLs { get; } = new List<string>();

		/// <summary>Setting it loads that file (a missing file is an empty store).</summary>
		public static string PlayerPrefsPath
		{
			get { return PlayerPrefs.path; }
			set { PlayerPrefs.path = value; PlayerPrefs.Load(); }
		}

		static List<MethodInfo> resetHooks;

		/// <summary>Fresh world: every object gone (no messages), no scenes, input, time and screen as at start-up, PlayerPrefs reloaded from its file.
		/// Also calls Physics2D.Reset and every static parameterless method named HostReset in the stand-in assembly.</summary>
		public static void Reset()
		{
			Engine.ResetWorld();
			Time.Reset();
			Input.Reset();
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.showCursor = true;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Log.Clear();
			OpenedURLs.Clear();
			PlayerPrefs.Load();
			Physics2D.Reset();
			if (resetHooks == null)
			{
				resetHooks = new List<MethodInfo>();
				foreach (Type t in typeof(Host).Assembly.GetTypes())
				{
					MethodInfo m = t.IsGenericTypeDefinition ? null : t.GetMethod("HostReset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (m != null) resetHooks.Add(m);
				}
			}
			foreach (MethodInfo m in resetHooks) m.Invoke(null, null);
		}

		/// <summary>Build index = order of registration.</summary>
		public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));

		public static void Frame() => Engine.Frame();
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Engine.FrameStep - 1e-3); n > 0; n--) Frame();
		}

		/// <summary>An asset: it and everything under it get no messages, are not found, survive LoadLevel; Instantiate makes live copies.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

		public static void SetKey(KeyCode key, bool held) => Input.Set(key, held);
		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void SetMouseButton(int button, bool held) => Input.Set(KeyCode.Mouse0 + button, held);
		public static void SetMousePosition(Vector3 screenPosition) => Input.mousePositionValue = screenPosition;
		public static void SetTouches(params Touch[] touches) => Input.touchList = (Touch[])touches.Clone();

		/// <summary>A GUI.Button covering this point (GUI coordinates) returns true during the next frame's OnGUI.</summary>
		public static void ClickGUI(Vector2 guiPoint) => Input.pendingClick = guiPoint;

		/// <summary>For the GUI stand-in: the host's click for the current frame, or null.</summary>
		internal static Vector2? GUIClick => Input.click;
	}

	public static class Time
	{
		internal static float deltaTimeValue;
		static float scale = 1;

		public static float deltaTime => Engine.inFixed ? fixedDeltaTime : deltaTimeValue;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float time => (float)(Engine.inFixed ? Engine.fixedTime : Engine.time);
		public static float realtimeSinceStartup => (float)Engine.realTime;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);
		public static int frameCount => Engine.frameCount;

		internal static void Reset()
		{
			deltaTimeValue = 0;
			scale = 1;
			fixedDeltaTime = 0.02f;
		}
	}
}
