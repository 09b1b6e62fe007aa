// Stand-in for the Unity engine's Instantiate: clones a hierarchy, copying fields as Unity serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Game classes copy public and [SerializeField] fields (not [NonSerialized], static or readonly) whose type Unity
	/// serializes; stand-in classes copy all their instance fields except [NonSerialized] ones. Arrays, lists and
	/// [Serializable] objects become new copies; references to objects inside the copied hierarchy point to the copies.
	/// </summary>
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (source == null)
			{
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(source, null, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
			root.objName = source.objName + "(Clone)";
			root.transform.lpos = position ?? source.transform.position;
			root.transform.lrot = rotation ?? source.transform.rotation;
			Engine.Changed(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.objName, src.transform is RectTransform) { tag = src.tag, layer = src.layer, active = src.active };
			Transform t = go.transform;
			map[src] = go;
			map[src.transform] = t;
			t.lpos = src.transform.lpos;
			t.lrot = src.transform.lrot;
			t.lscale = src.transform.lscale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)New(c.GetType());
				copy.gameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
			|| t == typeof(MonoBehaviour) || t == typeof(Transform);

		/// <summary>The fields of the rule above, class by class down to the engine's base classes; AddComponent also fills their defaults from it.</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (t.Assembly == stubs || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) yield return f;
				}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				if (Copy(f.GetValue(src), f.FieldType, f.DeclaringType.Assembly == stubs, map, depth, out object value)) f.SetValue(dst, value);
		}

		/// <summary>False when the value is not copied (a game field of a type Unity does not serialize).</summary>
		static bool Copy(object v, Type declared, bool engine, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (!engine && (declared.IsInterface || declared == typeof(object) || typeof(Delegate).IsAssignableFrom(declared))) return false;
			if (v == null || v is string || v is Delegate) return true;
			if (v is Object o) { if (map.TryGetValue(o, out object mapped)) result = mapped; return true; }
			Type type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || v is decimal) return true;
			if (depth > 10) return false;
			if (v is Array array)
			{
				Type e = type.GetElementType();
				Array copy = Array.CreateInstance(e, array.Length);
				for (int i = 0; i < array.Length; i++)
					if (Copy(array.GetValue(i), e, engine, map, depth + 1, out object item)) copy.SetValue(item, i);
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v)
					copy.Add(Copy(x, e, engine, map, depth + 1, out object item) ? item : (e.IsValueType ? Activator.CreateInstance(e) : null));
				result = copy;
				return true;
			}
			bool stubType = type.Assembly == stubs;
			bool userType = stubType || (type.Assembly != typeof(object).Assembly && !type.Assembly.GetName().Name.StartsWith("System"));
			if (userType && (stubType || type.IsDefined(typeof(SerializableAttribute), false)))
			{
				if (stubType && type.IsValueType) return true;
				object copy = New(type);
				CopyFields(v, copy, map, depth + 1);
				result = copy;
				return true;
			}
			if (!engine) return false;
			if (v is IDictionary || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(HashSet<>))) result = New(type);
			return true;
		}

		/// <summary>Through the parameterless constructor when there is one (field initializers run), else uninitialized.</summary>
		static object New(Type type) => type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
			? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type, true);
	}
}
