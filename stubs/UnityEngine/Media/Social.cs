// Stand-in for the Unity engine's Social API with UnityEngine.SocialPlatforms (+ .GameCenter): a local, in-memory platform service; callbacks answer at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }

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
		string leaderboardID { get; }
		long value { get; }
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
		public string userName { get; }
		public string id { get; }
	}

	public class LocalUser : UserProfile, ILocalUser
	{
		public LocalUser() : base(Social.LocalUserId, "Player") { }
		public bool authenticated { get; private set; }

		/// <summary>Succeeds at once.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}
	}

	public class Score : IScore
	{
		public Score(string leaderboardID, long value, string userID, int rank)
		{
			this.leaderboardID = leaderboardID; this.value = value; this.userID = userID; this.rank = rank;
		}

		public string leaderboardID { get; }
		public long value { get; }
		public string userID { get; }
		public int rank { get; }
	}

	/// <summary>Scores come back ranked ascending by value (rank 1 = lowest, as fits the game's time boards;
	/// a real board's sort order is set on the platform and not knowable here), ties in report order.</summary>
	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; } = "";
		public IScore[] scores { get; private set; } = new IScore[0];

		/// <summary>Fills scores with ranks 1-10 (Unity's default range). Fails while the local user is not authenticated.</summary>
		public void LoadScores(Action<bool> callback)
		{
			if (!Social.localUser.authenticated)
			{
				scores = new IScore[0];
				callback?.Invoke(false);
				return;
			}
			scores = Social.Ranked(id).Take(10).ToArray();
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
		class Entry { public string userId; public long value; }

		public const string LocalUserId = "local-player";

		static LocalUser user = new LocalUser();
		/// <summary>Each board's entries in report order.</summary>
		static readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();
		static readonly Dictionary<string, string> userNames = new Dictionary<string, string>();
		static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		/// <summary>Host: how many times ShowAchievementsUI was called.</summary>
		public static int AchievementsUIShown { get; private set; }

		public static ILocalUser localUser => user;

		/// <summary>Host (called by Host.Reset): a fresh service (no scores, progress or other users; local user signed out).</summary>
		public static void HostReset()
		{
			user = new LocalUser();
			boards.Clear(); userNames.Clear(); achievements.Clear();
			AchievementsUIShown = 0;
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
			list.Add(new Entry { userId = userId, value = value });
		}

		/// <summary>The board's scores ranked lowest first; ties keep report order (a stable sort).</summary>
		internal static IEnumerable<Score> Ranked(string board)
		{
			List<Entry> list;
			if (!boards.TryGetValue(board ?? "", out list)) return new Score[0];
			return list.OrderBy(e => e.value).Select((e, i) => new Score(board, e.value, e.userId, i + 1));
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
