/*
 * Defines the platform-neutral leaderboard contract plus the result types. The first gateway to
 * start becomes the static instance, survives scene loads and authenticates immediately. Static
 * helpers forward to it and quietly do nothing, or report false, when no gateway exists.
 * LeaderboardInfo gathers ranked entries and an optional local-player entry.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class LeaderboardGateway : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so static calls made earlier see no gateway.
	/// </summary>
	public static LeaderboardGateway instance;
	public delegate void LeaderboardRequestCallBack(LeaderboardInfo result);
	public delegate void SuccessCallBack(bool result);
	
	public abstract void RequestLeaderboard(string leaderboardId, int entryCount, LeaderboardRequestCallBack callback);
	
	public abstract void HandleShowLeaderboardUI(string leaderboardId);
	
	public abstract void Authenticate(SuccessCallBack callback);
	
	public abstract void HandleReportScore(string leaderboardId, long time, SuccessCallBack callback);
	
	public abstract bool HandleIsAuthenticated();

	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		instance = this;
		Authenticate((bool result) => {
				if (result)
					print ("Authentication successful");
				else 
					print ("Authentication failed.");
			});
	}

	public static void ReportScore(string leaderboardId, long time, SuccessCallBack callback) {
		if (!instance)
			return;
		// Without a gateway the callback is never called.
		instance.HandleReportScore(leaderboardId, time, (bool result) => {
			callback(result);
		});
	}

	public static void ShowLeaderboardUI(string leaderboardId) {
		if (!instance)
			return;
		instance.HandleShowLeaderboardUI(leaderboardId);
	}

	public static bool IsAuthenticated () {
		if (!instance)
			return false;
		return instance.HandleIsAuthenticated();
	}
}

public class LeaderboardInfo
{
	List<LeaderboardEntry> entries;
	LeaderboardEntry playerEntry;
	
	public LeaderboardInfo() {
		entries = new List<LeaderboardEntry>();
	}
	
	/// <summary>
	/// Returns the live list, so callers can change its contents.
	/// </summary>
	public List<LeaderboardEntry> Entries {
		get {
			return entries;
		}
	}
	
	/// <summary>
	/// Stays null until SetPlayerEntry is called, as when the local player has no score.
	/// </summary>
	public LeaderboardEntry PlayerEntry {
		get {
			return playerEntry;
		}
	}
	
	public void SetPlayerEntry (LeaderboardEntry entry)
	{
		playerEntry = entry;
	}
	
	public void AddLeaderBoardEntry (int rank, string playerName, long time)
	{
		entries.Add(new LeaderboardEntry(rank, playerName, time));
	}
}

public class LeaderboardEntry
{
	string _playerName;
	int _rank;
	long _time;
	
	/// <summary>
	/// Time holds the score value passed in; PlayerName may hold a user id before names are
	/// resolved.
	/// </summary>
	public LeaderboardEntry (int rank, string playerName, long time) {
		_rank = rank;
		_playerName = playerName;
		_time = time;
	}
	
	public string PlayerName {
		get {
			return _playerName;
		}
	}
	
	public int Rank {
		get {
			return _rank;
		}
	}
	
	public long Time {
		get {
			return _time;
		}
	}
}
