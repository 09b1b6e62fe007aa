/*
 * Exercises the Steam, Game Center and Google Play leaderboard gateways against the test host's
 * fakes. Each test builds one gateway with Gateway and lets a frame pass so it can start. Each
 * test then goes through the static LeaderboardGateway calls: ReportScore, RequestLeaderboard on
 * the instance, and ShowLeaderboardUI. The tests check that a lower time replaces a higher one,
 * that in-game ids reach each platform under its own board id, and how ranks and the player's own
 * entry come back.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : GameTest
{
	/// <summary>
	/// Adds a gateway of type T to a fresh object and lets setup fill its fields. Unity runs Awake
	/// during AddComponent, so setup only affects code that runs later, such as Start in the frame
	/// that follows.
	/// </summary>
	static T Gateway<T>(System.Action<T> setup = null) where T : LeaderboardGateway
	{
		T gateway = new GameObject("Leaderboards").AddComponent<T>();
		setup?.Invoke(gateway);
		Scenes.Frame();
		return gateway;
	}

	static void SteamGateway()
	{
		// Maps the in-game id "Level 1" to the Steam board "level 1" and adds a SteamManager
		// beside the gateway. The second test shows that ids missing from this list never reach
		// Steam.
		Gateway<SteamLeaderboardGateway>(g =>
		{
			g.leaderboards = new[] { new LeaderboardNameInfo { leaderboardId = "Level 1", leaderboardName = "level 1" } };
			g.gameObject.AddComponent<SteamManager>();
		});
	}

	/// <summary>
	/// The result is read straight after the call, so this works only if the gateway calls back
	/// before RequestLeaderboard returns; otherwise it yields null.
	/// </summary>
	static LeaderboardInfo Request(string id, int count)
	{
		LeaderboardInfo info = null;
		LeaderboardGateway.instance.RequestLeaderboard(id, count, result => info = result);
		return info;
	}

	/// <summary>
	/// The callback asserts success, and the 0.1 s of game time gives an answer that comes a little
	/// later the chance to fire.
	/// </summary>
	static void Report(string id, long time)
	{
		LeaderboardGateway.ReportScore(id, time, result => Assert.True(result));
		Run(0.1f);
	}

	[Fact]
	public void ALevelTimeReportedToSteamIsListedByTheMapLeaderboardButtonUntilEscape()
	{
		// Loads the real Map scene and then wires, by hand, a Steam populator, a back button and a
		// leaderboard button tied to the Level 1 level button.
		Application.LoadLevel("Map");
		SteamGateway();
		GameObject ui = new GameObject("Steam Leaderboard UI") { tag = "Steam Leaderboard UI" };
		SteamLeaderboardPopulator populator = ui.AddComponent<SteamLeaderboardPopulator>();
		populator.panel = new GameObject("Panel");
		populator.rows = new[] { new GameObject("Row 1").AddComponent<Text>() };
		MapBackButton back = ui.AddComponent<MapBackButton>();
		back.levelUnlocker = Object.FindObjectOfType<LevelUnlocker>();
		back.steamLeaderboard = populator;
		LevelButton level1 = Object.FindObjectsOfType<LevelButton>().Single(b => b.sceneName == "Level 1");
		MapLeaderboardButtonClick click = new GameObject("Leaderboard Button").AddComponent<MapLeaderboardButtonClick>();
		click.levelButton = level1;
		level1.leaderboardButton = click;
		Scenes.Frame();

		// 12500 and then 11000: the board ends up holding 11000, the lower time.
		Report("Level 1", 12500);
		Report("Level 1", 11000);
		Assert.Equal(11000, SteamUserStats.LeaderboardScores["level 1"]);

		// The panel opens on pointer up; pointer down alone leaves it closed.
		click.OnPointerDown(null);
		Assert.False(populator.Activated);
		click.OnPointerUp(null);
		Run(0.1f);
		Assert.True(populator.panel.activeSelf);
		// The stored 11000 appears as TimeToString(110), so the row shows the reported score
		// divided by 100.
		Assert.Equal("1. Player  " + Helpers.TimeToString(110), populator.rows[0].text);

		// Escape, held for one frame, closes the leaderboard panel through the back button wired
		// above.
		Host.SetKey(KeyCode.Escape, true);
		Scenes.Frame();
		Assert.False(populator.Activated);
		Assert.False(populator.panel.activeSelf);
	}

	[Fact]
	public void SteamKeepsTheBestTimeAndIgnoresUnmappedIds()
	{
		SteamGateway();
		Report("Level 1", 11000);
		// 13000 comes after 11000 and must not replace it. "Level 9" has no mapping, so its
		// callback, and the Assert.Fail inside it, never runs.
		Report("Level 1", 13000);
		LeaderboardGateway.ReportScore("Level 9", 9000, result => Assert.Fail("no answer for an unmapped id"));
		Run(0.1f);
		Assert.Equal(new[] { "level 1" }, SteamUserStats.LeaderboardScores.Keys);
		Assert.Equal(11000, SteamUserStats.LeaderboardScores["level 1"]);
		// No SteamLeaderboardReporter object is left in the scene once the reports are done.
		Assert.Null(Object.FindObjectOfType<SteamLeaderboardReporter>());
	}

	[Fact]
	public void GameCenterReportsUnderTheMappedIdAndRanksTheRequestedEntriesWithThePlayers()
	{
		Gateway<GameCenterLeaderboardGateway>();
		// A rival with 9000 is seeded on LEVEL_1_LIVE before the player reports 11000, so the
		// player ranks second.
		Social.AddScore("rival", "Rival", "LEVEL_1_LIVE", 9000);
		Report("level 1", 11000);
		Assert.Equal(11000, Social.GetScore("LEVEL_1_LIVE", Social.LocalUserId));

		LeaderboardInfo info = Request("level 1", 10);
		Assert.Equal(new[] { "1 Rival 9000", "2 Player 11000" }, info.Entries.Select(e => e.Rank + " " + e.PlayerName + " " + e.Time));
		Assert.Equal("2 Player 11000", info.PlayerEntry.Rank + " " + info.PlayerEntry.PlayerName + " " + info.PlayerEntry.Time);

		// With a count of 1 only the rival's row is listed, yet PlayerEntry still carries the
		// player's rank 2.
		info = Request("level 1", 1);
		Assert.Equal(new[] { "Rival" }, info.Entries.Select(e => e.PlayerName));
		Assert.Equal(2, info.PlayerEntry.Rank);

		// The native board UI is opened with the platform id LEVEL_1_LIVE, not the in-game "level
		// 1".
		LeaderboardGateway.ShowLeaderboardUI("level 1");
		Assert.Equal("LEVEL_1_LIVE", GameCenterPlatform.LeaderboardUIRequests.Single().id);
	}

	[Fact]
	public void GooglePlayReportsAndReadsTheBoardMappedInItsInspectorList()
	{
		// The inspector entry says "Level 1", the report uses "level 1" and the request "LEVEL 1",
		// so the Google Play lookup ignores case.
		Gateway<GooglePlayLeaderboardGateway>(g => g.leaderboardIds = new[] { new GooglePlaySocialId { inGameId = "Level 1", googlePlayId = "CgkIlevel1" } });
		Report("level 1", 11000);
		Assert.Equal(11000, Social.GetScore("CgkIlevel1", Social.LocalUserId));
		Assert.Equal(11000, Request("LEVEL 1", 10).PlayerEntry.Time);
	}
}
