/*
 * Translates in-game achievement ids to Google Play ids through a static table built in Awake,
 * then reports a fixed progress of 100 through Unity's Social API.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GooglePlayAchievementsGateway : AchievementGateway {
	public GooglePlaySocialId[] achievementIds;
	static Dictionary<string, string> ids;

	void Awake() {
		ids = new Dictionary<string, string>();
		for (int i = 0; i < achievementIds.Length; i++) {
			// Keys are upper-cased, so lookups ignore case; for a repeated in-game id the last
			// entry wins.
			ids[achievementIds[i].inGameId.ToUpper()] = achievementIds[i].googlePlayId;
		}
	}

	static string GetRealAchievementID(string achievementId) {
		// An id missing from the table makes the dictionary indexer throw KeyNotFoundException.
		return ids[achievementId.ToUpper()];
	}

	public override void HandleShowAchievementsUI() {
		Social.ShowAchievementsUI();
	}

	public override void HandleReportProgress(string achievementID, double progress) {
		achievementID = GetRealAchievementID(achievementID);

				// report the goal progess to the server (will override it)
		Social.ReportProgress(achievementID, 100, result => {
			// handle success or failure
			Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
		});
	}
}
