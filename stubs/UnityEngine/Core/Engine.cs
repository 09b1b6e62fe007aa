// Stand-in for the Unity engine's player loop: object registry, lifetime messages, frames, invokes, coroutines, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Each frame adds this fixed step to real time, and the step times timeScale to game time,
		/// unlike Unity, where the frame's measured duration sets deltaTime.
		/// </summary>
		internal const float FrameStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

		internal static bool running, building, inFrame, inFixed;
		internal static double time, fixedTime, realTime, levelLoadTime;
		internal static int frameCount, pendingLevel = -1;
		internal static string pendingScreenshot;
		/// <summary>Game code is running (a frame or a flush, not a scene builder): Awake/OnEnable happen at once, else at the next flush.</summary>
		static bool Immediate => running && !building;
		internal static double Now => inFixed ? fixedTime : time;
		/// <summary>Game time has reached <paramref name="t"/> (with float slack, so 0.1 s after 0.02 is due at 0.12).</summary>
		internal static bool Reached(double t) => t <= time + 1e-5;

		internal sealed class Invocation { public MonoBehaviour target; public string method; public double due; }

		internal static void ResetWorld()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
			running = building = inFrame = inFixed = false;
			time = fixedTime = realTime = levelLoadTime = 0;
			frameCount = 0; pendingLevel = -1; pendingScreenshot = null;
		}

		// ---- queries ----

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy && !go.IsAsset) yield return go;
		}

		internal static IEnumerable<Object> SceneObjects(Type type)
		{
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		/// <summary>Behaviours that receive per-frame messages: enabled, awoken, on active scene objects.</summary>
		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components) if (c is MonoBehaviour b && b.live) list.Add(b);
			return list;
		}

		// ---- lifetime ----

		internal static void Changed(GameObject go) { if (Immediate) Refresh(go); }
		internal static void Changed(MonoBehaviour b) { if (Immediate) Refresh(b); }

		/// <summary>Brings Awake/OnEnable/OnDisable up to date for an object and everything under it.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed || go.IsAsset) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) Refresh(b);
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		static void Refresh(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			if (b.destroyed || go.IsAsset) return;
			if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			bool should = !b.destroyed && b.awoken && b.isEnabled && go.activeInHierarchy;
			if (should && !b.live) { b.live = true; Call(b, "OnEnable"); }
			else if (!should && b.live) { b.live = false; Call(b, "OnDisable"); }
		}

		/// <summary>Runs pending Awake/OnEnable for every scene object; callers set running, so objects these make wake at once.</summary>
		static void Flush()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parentT == null) Refresh(go);
		}

		static void EnsureStarted(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Call(b, "Start");
		}

		internal static void DoDestroy(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
				return;
			}
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) EndBehaviour(c);
				go.transform.parentT?.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				EndBehaviour(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
		}

		static void EndBehaviour(Component c)
		{
			if (!(c is MonoBehaviour b) || b.destroyed) return;
			if (b.live) { b.live = false; Call(b, "OnDisable"); }
			if (b.awoken) Call(b, "OnDestroy");
			b.destroyed = true;
			invokes.RemoveAll(i => i.target == (object)b);
		}

		static void RunDestroys()
		{
			while (true)
			{
				var due = destroyQueue.FindAll(d => Reached(d.due));
				if (due.Count == 0) return;
				destroyQueue.RemoveAll(d => Reached(d.due));
				foreach (var d in due) DoDestroy(d.obj);
			}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>Method by name on the class or its bases, private included, with 0 or 1 parameter.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (methodCache.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if (found == null || (n == 1) == withArg) found = m;
				}
			}
			return methodCache[(type, name, withArg)] = found;
		}

		/// <summary>Calls a message on one behaviour; exceptions are logged as Unity does. False when it has no such method.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, withArg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { m.Invoke(b, args); }
			catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { LogException(ex); }
			return true;
		}

		internal static void LogException(Exception ex) => Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);

		/// <summary>To the enabled behaviours of an active scene object; toDisabled: physics messages reach disabled behaviours too, as in Unity.</summary>
		internal static void Message(GameObject go, string name, object value, SendMessageOptions options, bool toDisabled = false)
		{
			bool received = false;
			if (go.activeInHierarchy && !go.IsAsset)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed && (b.isEnabled || toDisabled)) received |= Call(b, name, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Broadcast(List<MonoBehaviour> behaviours, string name, bool start, object arg = null, bool withArg = false)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.live || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				if (start) EnsureStarted(b);
				if (name != null && b.live && !b.destroyed) Call(b, name, arg, withArg);
			}
		}

		// ---- invokes and coroutines ----

		static void RunInvokes()
		{
			var due = invokes.FindAll(i => Reached(i.due));
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation inv in due)
			{
				if (!invokes.Contains(inv) || !Object.Alive(inv.target)) continue;
				invokes.Remove(inv);
				if (!Call(inv.target, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the routine to its next yield, which waits one frame; it ends when done or when its owner is gone or inactive.</summary>
		static void Step(Coroutine co)
		{
			bool more = false;
			if (Object.Alive(co.owner) && co.owner.gameObject.activeInHierarchy)
			{
				// Only MoveNext is called and Current is never read, so a yielded WaitForSeconds
				// or nested coroutine is not waited on, unlike Unity, which waits for it.
				try { more = co.routine.MoveNext(); }
				catch (Exception ex) { LogException(ex); }
			}
			if (more) co.frame = frameCount;
			else coroutines.Remove(co);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) if (co.frame < frameCount) Step(co);
		}

		// ---- the frame ----

		internal static void Frame()
		{
			if (inFrame) throw new InvalidOperationException("Host.Frame called inside a frame.");
			inFrame = running = true;
			try
			{
				realTime += FrameStep;
				Time.deltaTimeValue = FrameStep * Time.timeScale;
				time += Time.deltaTimeValue;
				frameCount++;
				Input.BeginFrame();

				Flush();
				Broadcast(LiveBehaviours(), null, true);

				double fdt = Time.fixedDeltaTime;
				while (fdt > 0 && fixedTime + fdt <= time + 1e-6)
				{
					fixedTime += fdt;
					inFixed = true;
					try
					{
						Broadcast(LiveBehaviours(), "FixedUpdate", true);
						Physics2D.Simulate(Time.fixedDeltaTime);
					}
					finally { inFixed = false; }
				}

				Broadcast(LiveBehaviours(), "Update", true);
				RunCoroutines();
				RunInvokes();
				Broadcast(LiveBehaviours(), "LateUpdate", true);
				// OnGUI runs once per frame here, after LateUpdate, whereas Unity calls it for
				// each GUI event, so at least for layout and repaint in a frame.
				Broadcast(LiveBehaviours(), "OnGUI", false);
				if (pendingScreenshot != null) File.WriteAllBytes(Path.Combine(Path.GetTempPath(), pendingScreenshot), new byte[0]);
				pendingScreenshot = null;
				RunDestroys();
				if (pendingLevel >= 0)
				{
					int level = pendingLevel;
					pendingLevel = -1;
					LoadLevel(level);
				}
			}
			finally
			{
				Input.EndFrame();
				inFrame = running = false;
			}
		}

		// ---- scenes ----

		internal static void LoadLevel(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad && !go.asset) DoDestroy(go);
			destroyQueue.RemoveAll(d => !Object.Alive(d.obj));
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			levelLoadTime = time;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			bool was = running;
			running = true;
			try
			{
				Flush();
				Broadcast(LiveBehaviours(), "OnLevelWasLoaded", false, index, true);
			}
			finally { running = was; }
		}
	}
}
