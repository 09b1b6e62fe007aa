// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (Invoke, coroutines, print).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);

		// Unity 4 shortcut properties.
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public Collider2D collider2D => gameObject.collider2D;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Renderer renderer => gameObject.renderer;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public HingeJoint hingeJoint => gameObject.hingeJoint;
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			// While a scene is being built or between frames, OnEnable/OnDisable wait for the next
			// flush; Unity calls them during the set.
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour b) Engine.Changed(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.Now + time });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}
}
