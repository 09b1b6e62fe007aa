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
		public bool CompareTag(string tag) => gameObject.tag == tag;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public Component GetComponentInParent(Type type) => gameObject.GetComponentInParent(type);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => gameObject.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessageUpwards(methodName, value, options);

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
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour b) Engine.Changed(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.Now + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate)
			=> Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.Now + time, rate = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);
		public bool IsInvoking() => Engine.invokes.Exists(i => i.target == (object)this);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == (object)this && c.methodName == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == (object)this && c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == (object)this);
	}
}
