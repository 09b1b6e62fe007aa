/*
 * Unlocks Steam achievements by id, turning spaces into underscores and upper-casing, so "first
 * win" becomes "FIRST_WIN"; the achievements UI call does nothing.
 */
using UnityEngine;
using Steamworks;

public class SteamAchievementsGateway : AchievementGateway {
	public static string GetAchievementId(string achievementId) {
		return achievementId.Replace(" ", "_").ToUpper();
	}

	public override void HandleReportProgress(string achievementID, double progress) {
		SteamUserStats.SetAchievement(GetAchievementId(achievementID));
		SteamUserStats.StoreStats();
	}

	public override void HandleShowAchievementsUI() {
	}
}
