// Stand-in for the Unity engine's GameObject (components, activation, tags, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keepOnLoad, active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool rect)
		{
			objName = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		internal bool IsAsset => transform.root.gameObject.asset;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Changed(this);
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.MakeRect();
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			if (type.Assembly != typeof(GameObject).Assembly) SerializedDefaults(c, 0);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Changed(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>As Unity's serializer leaves a new script: serialized strings, arrays, lists and
		/// [Serializable] classes that are null become empty ones (nested up to Unity's depth of 7).</summary>
		static void SerializedDefaults(object o, int depth)
		{
			foreach (var f in Cloner.SerializedFields(o.GetType()))
			{
				Type ft = f.FieldType;
				if (f.GetValue(o) != null) continue;
				if (ft == typeof(string)) f.SetValue(o, "");
				else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
				else if (depth < 7 && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
				{
					object v = Activator.CreateInstance(ft);
					SerializedDefaults(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component[] GetComponents(Type type) => components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

		/// <summary>Self included; inactive objects are skipped unless <paramref name="includeInactive"/>.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CollectInChildren(type, includeInactive, found);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		public Component GetComponentInChildren(Type type) { var all = GetComponentsInChildren(type); return all.Length > 0 ? all[0] : null; }
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		/// <summary>Active object by name.</summary>
		public static GameObject Find(string name)
		{
			// Only an exact whole-name match counts here, so a name containing '/' is compared as
			// one name, while Unity's GameObject.Find walks such a name as a path down the
			// hierarchy.
			foreach (GameObject go in Engine.LiveObjects()) if (go.objName == name) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag with no matching object gives null in this stub, and so does a tag that was
			// never defined, where Unity throws instead.
			foreach (GameObject go in Engine.LiveObjects()) if (go.tag == tag) return go;
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> Engine.Message(this, methodName, value, options);

		// Unity 4 shortcut properties.
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();
	}
}
