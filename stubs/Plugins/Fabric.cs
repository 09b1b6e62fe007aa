// Stand-in for the Fabric audio middleware (no sound: posted events and actions are logged; groups keep Mute/Pitch).
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
	public enum EventAction { PlaySound, StopSound, SetPitch, SetVolume }

	/// <summary>
	/// Put it on the Fabric root object; groups, audio components and listeners are plain
	/// components on its child objects, found by the game through the transform hierarchy.
	/// </summary>
	public class EventManager : MonoBehaviour
	{
		static EventManager instance;

		/// <summary>The first live manager: the one registered in Awake, or else found in the scene.</summary>
		public static EventManager Instance
		{
			get
			{
				if (!instance)
					instance = FindObjectOfType<EventManager>();
				return instance;
			}
		}

		/// <summary>Stand-in only: every posted event in order (PostEvent without an action logs PlaySound).</summary>
		public List<(string eventName, EventAction action, object value, GameObject parent)> PostedEvents =
			new List<(string eventName, EventAction action, object value, GameObject parent)>();

		void Awake()
		{
			if (!instance)
				instance = this;
		}

		public bool PostEvent(string eventName)
		{
			return PostEvent(eventName, EventAction.PlaySound, null, null);
		}

		/// <summary>Always accepted (true), so the caller tracks the event.</summary>
		public bool PostEvent(string eventName, GameObject parentGameObject)
		{
			return PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
		}

		public bool PostEvent(string eventName, EventAction eventAction)
		{
			return PostEvent(eventName, eventAction, null, null);
		}

		public bool PostEvent(string eventName, EventAction eventAction, object parameter)
		{
			return PostEvent(eventName, eventAction, parameter, null);
		}

		public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
		{
			PostedEvents.Add((eventName, eventAction, parameter, parentGameObject));
			return true;
		}

		/// <summary>No sound here: a parameter changes nothing.</summary>
		public void SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
		{
		}
	}

	public class GroupComponent : MonoBehaviour
	{
		public bool Mute { get; set; }
		public float Pitch { get; set; } = 1;
	}

	public class AudioComponent : MonoBehaviour
	{
		public float Pitch { get; set; } = 1;
		public float PitchRandomization { get; set; }
	}

	public class EventListener : MonoBehaviour
	{
		public string _eventName;
	}
}
