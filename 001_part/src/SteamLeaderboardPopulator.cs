using System;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

/// <summary>
/// Desktop leaderboard panel on the object tagged "Steam Leaderboard UI" (kept active; the panel
/// child is shown): lists a Steam board's top entries, one row text each, until closed.
/// </summary>
public class SteamLeaderboardPopulator : MonoBehaviour 
{
	public GameObject panel;
	public Text titleText;
	/// <summary>
	/// One text per entry, top first: "rank. name time".
	/// </summary>
	public Text[] rows = new Text[0];
	
	CallResult<LeaderboardFindResult_t> findResult = new CallResult<LeaderboardFindResult_t>();
	CallResult<LeaderboardScoresDownloaded_t> downloadResult = new CallResult<LeaderboardScoresDownloaded_t>();
	
	private bool activated;
	public bool Activated 
	{
		get { return activated; }
	}
	
	/// <summary>
	/// Opens the panel at once; the rows fill when Steam answers.
	/// </summary>
	public void PopulateLeaderboard (string leaderboardName)
	{
		activated = true;
		panel.SetActive (true);
		if(titleText)
		{
			titleText.text = leaderboardName;
		}
		for (int i = 0; i < rows.Length; i++) 
		{
			rows[i].text = string.Empty;
		}
		findResult.Set (SteamUserStats.FindLeaderboard (leaderboardName), OnFindLeaderboard);
	}
	
	public void Close ()
	{
		activated = false;
		panel.SetActive (false);
	}
	
	void OnFindLeaderboard (LeaderboardFindResult_t result, bool ioFailure)
	{
		if(!activated || ioFailure || !Convert.ToBoolean (result.m_bLeaderboardFound))
		{
			return;
		}
		SteamAPICall_t call = SteamUserStats.DownloadLeaderboardEntries (result.m_hSteamLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, rows.Length);
		downloadResult.Set (call, OnScoresDownloaded);
	}
	
	/// <summary>
	/// Scores are level times in hundredths of a second (ScoreManager's report).
	/// </summary>
	void OnScoresDownloaded (LeaderboardScoresDownloaded_t result, bool ioFailure)
	{
		if(!activated || ioFailure)
		{
			return;
		}
		for (int i = 0; i < result.m_cEntryCount && i < rows.Length; i++) 
		{
			LeaderboardEntry_t entry;
			if(!SteamUserStats.GetDownloadedLeaderboardEntry (result.m_hSteamLeaderboardEntries, i, out entry, null, 0))
			{
				continue;
			}
			string playerName = SteamFriends.GetFriendPersonaName (entry.m_steamIDUser);
			rows[i].text = entry.m_nGlobalRank + ". " + playerName + "  " + Helpers.TimeToString (entry.m_nScore / 100.0f);
		}
	}
}
