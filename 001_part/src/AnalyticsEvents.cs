using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds named analytics events, each with a small parameter dictionary, and posts them through
/// the registered gateway; every helper does nothing while no gateway has started.
/// </summary>
public static class AnalyticsEvents {
	static bool NoGateway {
		get { return AnalyticsGateway.instance == null; }
	}

	public static void LevelPassedForFirstTime(string level, float time) {
		if (NoGateway)
			return;
		
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters["Time"] = time;
		// The level string is prefixed to the name, so level "3" posts an event named "3. level
		// passed" carrying its time.
		AnalyticsGateway.instance.PostEvent(level + ". level passed", eventParameters);
	}

	public static void NewHighestLevelPassed(int level) {
		if (NoGateway)
			return;

		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters["Level"] = level;
		AnalyticsGateway.instance.PostEvent("Highest Passed Level", eventParameters);
	}

	public static void LevelPassed(string level) {
		if (NoGateway)
			return;

		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters["Level"] = level;
		AnalyticsGateway.instance.PostEvent("Level Passed", eventParameters);
	}

	public static void PromotionActivated(string promoButtonId) {
		if (NoGateway)
			return;

		int highestLevel = DataManager.GetHighestPassedLevel();

		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters["Highest Level"] = highestLevel;
		// The button id becomes part of the event name, so each promotion gets its own event,
		// tagged with the player's highest passed level.
		AnalyticsGateway.instance.PostEvent("Promotion activated: " + promoButtonId, eventParameters);
	}
}
