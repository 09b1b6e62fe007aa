// Stand-in for the Signal plug-in: an inspector-set target object and method name, called by reflection on Invoke.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a parameterless method that a Signal may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SignalAttribute : Attribute { }

[Serializable]
public class Signal
{
	public GameObject target;
	public string methodName;

	/// <summary>
	/// Calls methodName on every component of target that declares it (or inherits it) as a
	/// parameterless [Signal] method, private ones included.
	/// </summary>
	public void Invoke()
	{
		bool called = false;
		foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
		{
			for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null && method.IsDefined(typeof(SignalAttribute), true))
				{
					// A delegate, so the method's own exceptions come through unwrapped.
					((Action)Delegate.CreateDelegate(typeof(Action), component, method))();
					called = true;
					break;
				}
			}
		}
		if (!called)
			Debug.LogError("Signal: no [Signal] method " + methodName + " on " + target.name);
	}
}
