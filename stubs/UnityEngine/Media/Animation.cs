// Stand-in for the Unity engine's Animator: keeps its parameters and the last played state, animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public float speed { get; set; } = 1f;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>Also true for a trigger that is set.</summary>
		public bool GetBool(string name) { object v; return triggers.Contains(name) || (parameters.TryGetValue(name, out v) && v is bool b && b); }
		public void SetInteger(string name, int value) { parameters[name] = value; }

		/// <summary>Stays set until ResetTrigger or the next Play (which consumes every set trigger).</summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		/// <summary>Stand-in only: whether the trigger is set (not yet reset or consumed).</summary>
		public bool IsTriggerSet(string name) => triggers.Contains(name);

		public void Play(string stateName, int layer, float normalizedTime)
		{
			triggers.Clear();
		}
	}
}
