// Stand-in for the Unity engine's Animator (with AnimatorStateInfo and RuntimeAnimatorController): keeps its parameters and the last played state, animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => stateName != null && (name == stateName || name == "Base Layer." + stateName);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		/// <summary>Stand-in only: the state last started by Play/CrossFade (null before any).</summary>
		public string currentState { get; private set; }
		float currentStateTime;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>Also true for a trigger that is set.</summary>
		public bool GetBool(string name) { object v; return triggers.Contains(name) || (parameters.TryGetValue(name, out v) && v is bool b && b); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int i ? i : 0; }

		/// <summary>Stays set until ResetTrigger or the next Play/CrossFade (which consumes every set trigger).</summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		/// <summary>Stand-in only: whether the trigger is set (not yet reset or consumed).</summary>
		public bool IsTriggerSet(string name) => triggers.Contains(name);

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			currentState = stateName;
			currentStateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
			triggers.Clear();
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
			=> Play(stateName, layer, normalizedTime);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
			=> new AnimatorStateInfo { stateName = currentState, normalizedTime = currentStateTime };
	}
}
