/*
 * Sends analytics through Unity Analytics: Initialize starts the SDK with a project id, and each
 * event becomes a custom event with its parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsGateway : AnalyticsGateway {
	public override void Initialize() {
		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}
	public override void PostEvent(string name, Dictionary<string, object> parameters) {
		UnityAnalytics.CustomEvent(name, parameters);
	}
}
