// Stand-in for Steamworks.NET and its SteamManager script (no Steam: achievements and leaderboards kept in memory, call results answered by SteamAPI.RunCallbacks).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public enum ELeaderboardDataRequest { k_ELeaderboardDataRequestGlobal = 0 }

	public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodKeepBest = 1 }

	public static class SteamAPI
	{
		static ulong lastCall;
		/// <summary>Finished calls whose answers wait for RunCallbacks.</summary>
		static Dictionary<ulong, object> answers = new Dictionary<ulong, object>();
		static Dictionary<ulong, Action<object>> handlers = new Dictionary<ulong, Action<object>>();

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			answers.Clear();
			handlers.Clear();
		}

		internal static SteamAPICall_t NewCall(object answer)
		{
			lastCall++;
			if (answer != null)
				answers[lastCall] = answer;
			return new SteamAPICall_t { m_SteamAPICall = lastCall };
		}

		internal static void SetHandler(ulong call, Action<object> handler)
		{
			if (handler == null)
				handlers.Remove(call);
			else
				handlers[call] = handler;
		}

		/// <summary>Hands every finished call that has a CallResult set to its handler.</summary>
		public static void RunCallbacks()
		{
			foreach (ulong call in new List<ulong>(answers.Keys))
			{
				Action<object> handler;
				if (!handlers.TryGetValue(call, out handler))
					continue;
				object answer = answers[call];
				answers.Remove(call);
				handlers.Remove(call);
				handler(answer);
			}
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);
		ulong call;

		/// <summary>Replaces any earlier call; the handler runs in a later SteamAPI.RunCallbacks.</summary>
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func)
		{
			SteamAPI.SetHandler(call, null);
			call = hAPICall.m_SteamAPICall;
			SteamAPI.SetHandler(call, answer => func((T)answer, false));
		}
	}

	public static class SteamUserStats
	{
		/// <summary>Stand-in only: the achievements set (by API name).</summary>
		public static HashSet<string> Achievements = new HashSet<string>();
		/// <summary>Stand-in only: true after StoreStats, false again after a later SetAchievement.</summary>
		public static bool StatsStored;
		/// <summary>Stand-in only: the local user's kept score on each board (by board name).</summary>
		public static Dictionary<string, int> LeaderboardScores = new Dictionary<string, int>();
		/// <summary>Board names by handle - 1; every board asked for exists (as if made on the Steam site).</summary>
		static List<string> boards = new List<string>();
		/// <summary>Downloaded entry lists by handle - 1.</summary>
		static List<LeaderboardEntry_t[]> downloads = new List<LeaderboardEntry_t[]>();

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			Achievements.Clear();
			StatsStored = false;
			LeaderboardScores.Clear();
			boards.Clear();
			downloads.Clear();
		}

		public static bool SetAchievement(string pchName)
		{
			Achievements.Add(pchName);
			StatsStored = false;
			return true;
		}

		public static bool StoreStats()
		{
			StatsStored = true;
			return true;
		}

		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			if (!boards.Contains(pchLeaderboardName))
				boards.Add(pchLeaderboardName);
			LeaderboardFindResult_t result = new LeaderboardFindResult_t();
			result.m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)(boards.IndexOf(pchLeaderboardName) + 1) };
			result.m_bLeaderboardFound = 1;
			return SteamAPI.NewCall(result);
		}

		/// <summary>
		/// Applied at once; details are ignored and no answer is queued. Steam's keep-best (the only
		/// method here) follows the board's sort method; the boards here hold level times, so it keeps the lowest.
		/// </summary>
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			string board = boards[(int)hSteamLeaderboard.m_SteamLeaderboard - 1];
			int kept;
			if (!LeaderboardScores.TryGetValue(board, out kept) || nScore < kept)
				LeaderboardScores[board] = nScore;
			return SteamAPI.NewCall(null);
		}

		/// <summary>The boards hold only the local user (SteamUser id 1), ranked 1 once a score is kept.</summary>
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			int score;
			if (LeaderboardScores.TryGetValue(boards[(int)hSteamLeaderboard.m_SteamLeaderboard - 1], out score) && nRangeStart <= 1 && nRangeEnd >= 1)
			{
				LeaderboardEntry_t entry = new LeaderboardEntry_t();
				entry.m_steamIDUser = new CSteamID { m_SteamID = 1 };
				entry.m_nGlobalRank = 1;
				entry.m_nScore = score;
				entries.Add(entry);
			}
			downloads.Add(entries.ToArray());
			LeaderboardScoresDownloaded_t result = new LeaderboardScoresDownloaded_t();
			result.m_hSteamLeaderboard = hSteamLeaderboard;
			result.m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)downloads.Count };
			result.m_cEntryCount = entries.Count;
			return SteamAPI.NewCall(result);
		}

		/// <summary>Details are not kept.</summary>
		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			LeaderboardEntry_t[] entries = downloads[(int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1];
			bool found = index >= 0 && index < entries.Length;
			pLeaderboardEntry = found ? entries[index] : new LeaderboardEntry_t();
			return found;
		}
	}

	public static class SteamFriends
	{
		/// <summary>The local user ("Player") is the only user known.</summary>
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return steamIDFriend.m_SteamID == 1 ? "Player" : "";
		}

		/// <summary>No overlay here: nothing is shown.</summary>
		public static void ActivateGameOverlayToWebPage(string pchURL)
		{
		}
	}
}

/// <summary>Steamworks.NET's keeper script; the stand-in is always initialized.</summary>
public class SteamManager : MonoBehaviour
{
	public static bool Initialized
	{
		get { return true; }
	}

	void Update()
	{
		Steamworks.SteamAPI.RunCallbacks();
	}
}
