// Stand-in for the Unity engine's Object (fake null, Destroy, Instantiate, FindObjectOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.objName : objName; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.objName = value; else objName = value; }
		}

		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		/// <summary>Destroyed at the end of the frame, or after <paramref name="t"/> game seconds.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj)) Engine.destroyQueue.Add((obj, t > 0 ? Engine.Now + t : double.NegativeInfinity));
		}

		public static void DestroyImmediate(Object obj) => Engine.DoDestroy(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The flag goes on the root of the target's hierarchy, so a child target keeps its
			// whole tree, while Unity's DontDestroyOnLoad works only on root objects.
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjects(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => new List<Object>(Engine.SceneObjects(type)).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
	}
}
