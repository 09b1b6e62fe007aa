// Stand-in for the Unity engine's Social API with UnityEngine.SocialPlatforms (+ .GameCenter): a local, in-memory platform service; callbacks answer at once.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }

	public struct Range
	{
		public int from, count;
		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		void LoadScores(Action<bool> callback);
		string id { get; set; }
		IScore[] scores { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class UserProfile : IUserProfile
	{
		public UserProfile(string id, string userName) { this.id = id; this.userName = userName; }
		public string userName { get; internal set; }
		public string id { get; }
		public override string ToString() => id + " - " + userName;
	}

	public class LocalUser : UserProfile, ILocalUser
	{
		public LocalUser() : base(Social.LocalUserId, Social.LocalUserName) { }
		public bool authenticated { get; internal set; }

		/// <summary>Succeeds (at once) unless the host set Social.AuthenticationSucceeds to false.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = Social.AuthenticationSucceeds;
			callback?.Invoke(authenticated);
		}
	}

	public class Score : IScore
	{
		public Score(string leaderboardID, long value, string userID, int rank)
		{
			this.leaderboardID = leaderboardID; this.value = value; this.userID = userID; this.rank = rank;
		}

		public string leaderboardID { get; set; }
		public long value { get; set; }
		public string userID { get; }
		public int rank { get; }

		public override string ToString() => "Rank: '" + rank + "' Value: '" + value + "' Category: '" + leaderboardID + "' PlayerID: '" + userID + "'";
	}

	/// <summary>Scores come back ranked ascending by value (rank 1 = lowest, as fits the game's time boards;
	/// a real board's sort order is set on the platform and not knowable here), ties in report order.</summary>
	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; } = "";
		public Range range { get; set; } = new Range(1, 10);
		public IScore[] scores { get; private set; } = new IScore[0];

		/// <summary>Fills scores (the range's window of the ranked list). Fails while the local user is not authenticated.</summary>
		public void LoadScores(Action<bool> callback)
		{
			if (!Social.localUser.authenticated)
			{
				scores = new IScore[0];
				callback?.Invoke(false);
				return;
			}
			List<Score> ranked = Social.Ranked(id);
			var list = new List<IScore>();
			int from = Math.Max(1, range.from), count = range.count > 0 ? range.count : int.MaxValue;
			foreach (Score s in ranked)
			{
				if (s.rank < from || list.Count >= count) continue;
				list.Add(s);
			}
			scores = list.ToArray();
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine
{
	/// <summary>The platform service, local: per board, each user's last reported score; per achievement,
	/// the last reported progress. Members marked "host" are stand-in only, for tests.</summary>
	public static class Social
	{
		class Entry { public string userId; public long value; public int order; }

		public const string LocalUserId = "local-player";
		public const string LocalUserName = "Player";

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();
		static readonly Dictionary<string, string> userNames = new Dictionary<string, string>();
		static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		static int reportCount;

		/// <summary>Host: whether Authenticate succeeds (default true).</summary>
		public static bool AuthenticationSucceeds = true;
		/// <summary>Host: how many times ShowAchievementsUI was called.</summary>
		public static int AchievementsUIShown { get; private set; }

		public static ILocalUser localUser => user;

		/// <summary>Host (called by Host.Reset): a fresh service (no scores, progress or other users; local user signed out).</summary>
		public static void HostReset()
		{
			user = new LocalUser();
			boards.Clear(); userNames.Clear(); achievements.Clear();
			reportCount = 0; AchievementsUIShown = 0; AuthenticationSucceeds = true;
		}

		/// <summary>Host: records another user's score (their last reported value on that board).</summary>
		public static void AddScore(string userId, string userName, string board, long value)
		{
			userNames[userId] = userName;
			Store(userId, board, value);
		}

		/// <summary>Host: the user's score on the board, or null.</summary>
		public static long? GetScore(string board, string userId)
		{
			List<Entry> list;
			Entry e = boards.TryGetValue(board, out list) ? list.Find(x => x.userId == userId) : null;
			return e?.value;
		}

		/// <summary>Host: the achievement's last reported progress, or null.</summary>
		public static double? GetAchievementProgress(string achievementID)
		{
			double p;
			return achievements.TryGetValue(achievementID, out p) ? p : (double?)null;
		}

		/// <summary>Stores the local user's score; fails (false) while not authenticated.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated) { callback?.Invoke(false); return; }
			Store(LocalUserId, board, score);
			callback?.Invoke(true);
		}

		/// <summary>Stores the progress (0..100); fails (false) while not authenticated.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!user.authenticated) { callback?.Invoke(false); return; }
			achievements[achievementID] = progress;
			callback?.Invoke(true);
		}

		public static ILeaderboard CreateLeaderboard() => new Leaderboard();

		/// <summary>One profile per requested id, in request order; an unknown id gets its id as name.</summary>
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			var result = new IUserProfile[userIDs.Length];
			for (int i = 0; i < userIDs.Length; i++)
			{
				string id = userIDs[i], n;
				result[i] = id == LocalUserId ? (IUserProfile)user : new UserProfile(id, userNames.TryGetValue(id, out n) ? n : id);
			}
			callback?.Invoke(result);
		}

		public static void ShowAchievementsUI() { AchievementsUIShown++; }

		static void Store(string userId, string board, long value)
		{
			List<Entry> list;
			if (!boards.TryGetValue(board, out list)) boards[board] = list = new List<Entry>();
			list.RemoveAll(x => x.userId == userId);
			list.Add(new Entry { userId = userId, value = value, order = reportCount++ });
		}

		internal static List<Score> Ranked(string board)
		{
			List<Entry> list;
			var entries = boards.TryGetValue(board ?? "", out list) ? new List<Entry>(list) : new List<Entry>();
			entries.Sort((a, b) => a.value != b.value ? a.value.CompareTo(b.value) : a.order.CompareTo(b.order));
			var ranked = new List<Score>();
			for (int i = 0; i < entries.Count; i++)
				ranked.Add(new Score(board, entries[i].value, entries[i].userId, i + 1));
			return ranked;
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Game Center's extras; the stand-in records what it was asked.</summary>
	public class GameCenterPlatform
	{
		/// <summary>Host: the last value passed to ShowDefaultAchievementCompletionBanner (null before any call).</summary>
		public static bool? CompletionBanner { get; private set; }
		/// <summary>Host: every ShowLeaderboardUI request, oldest first.</summary>
		public static readonly List<(string id, TimeScope timeScope)> LeaderboardUIRequests = new List<(string, TimeScope)>();

		public static void ShowDefaultAchievementCompletionBanner(bool value) { CompletionBanner = value; }
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { LeaderboardUIRequests.Add((leaderboardID, timeScope)); }

		/// <summary>Called by Host.Reset.</summary>
		internal static void HostReset() { CompletionBanner = null; LeaderboardUIRequests.Clear(); }
	}
}
