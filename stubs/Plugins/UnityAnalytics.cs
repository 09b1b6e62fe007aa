// Stand-in for Unity Cloud Analytics (nothing is sent: the custom events are recorded).
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		/// <summary>Stand-in only: every custom event in order, with a copy of its data (null when none given).</summary>
		public static List<(string name, Dictionary<string, object> data)> Events = new List<(string name, Dictionary<string, object> data)>();

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			Events.Clear();
		}

		public static void StartSDK(string appId)
		{
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add((customEventName, eventData == null ? null : new Dictionary<string, object>(eventData)));
		}
	}
}
