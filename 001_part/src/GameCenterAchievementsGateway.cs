using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterAchievementsGateway : AchievementGateway {
	protected override void Start() {
		base.Start();

		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}

	public override void HandleShowAchievementsUI() {
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// The progress argument is ignored and 100 is always sent, so every report completes the
	/// achievement.
	/// </summary>
	public override void HandleReportProgress(string achievementID, double progress) {
		// Achievement IDs are mapped through the leaderboard ID table, so both must share one
		// lookup.
		achievementID = GameCenterLeaderboardGateway.GetRealLeaderboardID(achievementID);

		// report the goal progess to the server (will override it)
		Social.ReportProgress(achievementID, 100, result => {
			// handle success or failure
			Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
		});
	}
}
