/*
 * Performs one Steam score upload: it looks up the board asynchronously, uploads while keeping the
 * player's best score, then destroys its own object.
 */
using System;
using UnityEngine;
using Steamworks;

public class SteamLeaderboardReporter : MonoBehaviour
{
	CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>();
	long timeToReport;
	void Awake(){
		// Survives scene loads so the pending lookup can still finish.
		DontDestroyOnLoad(gameObject);
	}
	public void ReportScore (string leaderboardId, long time) {
		timeToReport = time;
		SteamAPICall_t handle = SteamUserStats.FindLeaderboard(leaderboardId);
		m_findResult.Set(handle, OnFindLeaderboard);
	}
	
	void OnFindLeaderboard ( LeaderboardFindResult_t result, bool bIOFailure ) {
		if (Convert.ToBoolean( result.m_bLeaderboardFound ) && !bIOFailure)
		{
			// The cast keeps only the low 32 bits of a time beyond int range.
			SteamUserStats.UploadLeaderboardScore(result.m_hSteamLeaderboard,ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest,(int)timeToReport,null,0);
		}
		Destroy(gameObject);
	}
}
