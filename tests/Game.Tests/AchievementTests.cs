/*
 * Checks that achievement progress reaches the Steam, Game Center and Google Play gateways in
 * turn. Gateway builds each one in a freshly loaded Map scene with the Game Center leaderboard
 * gateway beside it. A report made before any gateway exists is expected to leave Steam empty.
 * Later reports are expected to arrive under each platform's own id, and the Game Center button is
 * expected to open the achievements view once.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>A fresh scene holding the gateway (and the leaderboard gateway that signs in to the mobile platform).</summary>
	static T Gateway<T>(System.Action<T> setup = null) where T : AchievementGateway
	{
		Application.LoadLevel("Map");
		GameObject go = new GameObject("Platform");
		T gateway = go.AddComponent<T>();
		// The setup runs before Scenes.Frame steps the new scene, so fields such as achievementIds
		// are already set when the gateway first runs.
		setup?.Invoke(gateway);
		go.AddComponent<GameCenterLeaderboardGateway>();
		Scenes.Frame();
		return gateway;
	}

	[Fact]
	public void AnAchievementReachesEachPlatformUnderItsIdAndTheButtonOpensThePlatformView()
	{
		AchievementGateway.ReportProgress("first level", 100);
		Gateway<SteamAchievementsGateway>();
		Assert.Empty(SteamUserStats.Achievements);

		new GameObject("Test Achievement").AddComponent<TestAchievement>().Achieve("first level");
		Assert.Equal(new[] { "FIRST_LEVEL" }, SteamUserStats.Achievements);
		Assert.True(SteamUserStats.StatsStored);

		Gateway<GameCenterAchievementsGateway>();
		// Although this report says 50, Game Center is expected to show 100, because "first level"
		// was already fully achieved above.
		AchievementGateway.ReportProgress("first level", 50);
		Assert.Equal(100, Social.GetAchievementProgress("FIRST_LEVEL_LIVE"));
		Assert.True(GameCenterPlatform.CompletionBanner);
		new GameObject("Game Center Button").AddComponent<GameCenterButton>().ShowGameCenter();
		Assert.Equal(1, Social.AchievementsUIShown);

		// The table entry is written "First Level", yet the report uses "first level"; the assert
		// below expects the two to match and the progress to land under the Google Play id.
		Gateway<GooglePlayAchievementsGateway>(g => g.achievementIds = new[] { new GooglePlaySocialId { inGameId = "First Level", googlePlayId = "CgkIfirst" } });
		AchievementGateway.ReportProgress("first level", 100);
		Assert.Equal(100, Social.GetAchievementProgress("CgkIfirst"));
	}
}
