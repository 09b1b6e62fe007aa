/*
 * Connects the leaderboard abstraction to Steam through an inspector table that maps in-game ids
 * to Steam leaderboard names. Reporting hands the upload to a short-lived reporter object. Showing
 * fills a tagged in-game UI object, and requesting a board opens a page in the Steam overlay.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using Steamworks;

public class SteamLeaderboardGateway : LeaderboardGateway
{
	CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>();
	SteamLeaderboard_t? currentLeaderboard;
	public LeaderboardNameInfo [] leaderboards;
	
	public override void Authenticate(SuccessCallBack callback) {
		
	}
	
	public override bool HandleIsAuthenticated() {
		// Authentication here means the Steam manager has initialized.
		return SteamManager.Initialized;
	}
	
	string GetRealLeaderboardId (string leaderboardId) {
		string realLeaderboardId = null;
		// Linear search; the first matching row wins and an unknown id yields null.
		for (int i = 0;i < leaderboards.Length;i++)
		{
			if (leaderboards[i].leaderboardId ==  leaderboardId)
			{
				realLeaderboardId = leaderboards[i].leaderboardName;
				break;
			}
		}
		return realLeaderboardId;
	}
	
	public override void HandleReportScore(string leaderboardId, long time, SuccessCallBack callback) {
		string realLeaderboardId = GetRealLeaderboardId(leaderboardId);
		// Unknown ids are dropped without calling back.
		if (realLeaderboardId == null)
			return;
		// Each report gets its own GameObject, which removes itself when done.
		SteamLeaderboardReporter reporter = new GameObject().AddComponent<SteamLeaderboardReporter>();
		reporter.ReportScore(realLeaderboardId, time);
	}
	
	void OnFindLeaderboard ( LeaderboardFindResult_t result, bool bIOFailure ) {
		if ( Convert.ToBoolean( result.m_bLeaderboardFound ) && !bIOFailure)
		{
			currentLeaderboard = result.m_hSteamLeaderboard;
		}
	}
	
	public override void HandleShowLeaderboardUI(string leaderboardId) {
		string realLeaderboardId = GetRealLeaderboardId(leaderboardId);
		if (realLeaderboardId == null)
		{
			return;
		}
		// Needs an object tagged for the Steam leaderboard UI that carries a populator.
		GameObject.FindGameObjectWithTag("Steam Leaderboard UI").GetComponent<SteamLeaderboardPopulator>().PopulateLeaderboard(realLeaderboardId);
	}
	
	public override void RequestLeaderboard(string leaderboardId, int entryCount, LeaderboardRequestCallBack callback) {
		SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/stats/Sanctum/leaderboards/47394");
	}
	
}

[Serializable]
public class LeaderboardNameInfo {
	public string leaderboardId;
	public string leaderboardName;
}
