/*
 * Connects the leaderboard abstraction to the Social API using an inspector-set table from in-game
 * ids to platform ids. Loading a board follows the same two steps as the Game Center gateway. It
 * keeps the first entryCount scores and the local player's score, then resolves user ids to names
 * before calling back. Showing the native board does nothing here.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

[System.Serializable]
public class GooglePlaySocialId {
	public string inGameId;
	public string googlePlayId;
}

public class GooglePlayLeaderboardGateway : LeaderboardGateway {
	public GooglePlaySocialId[] leaderboardIds;
	/// <summary>
	/// Static, so lookups need this component's Awake to have run first.
	/// </summary>
	static Dictionary<string,string> ids;
	void Awake () {
		ids = new Dictionary<string,string>();
		for (int i = 0; i < leaderboardIds.Length; i++)
			ids[leaderboardIds[i].inGameId.ToUpper()] = leaderboardIds[i].googlePlayId;
	}
	public static string GetRealLeaderboardID(string leaderboardId) {
		// An unknown id throws KeyNotFoundException from the dictionary indexer.
		return ids[leaderboardId.ToUpper()];
	}
	public override void HandleReportScore(string leaderboardId, long time, SuccessCallBack callback) {
		Social.ReportScore(time, GetRealLeaderboardID(leaderboardId), (bool result) => {
			callback(result);
		});
	}
	
	public override void RequestLeaderboard(string leaderboardId, int entryCount, LeaderboardRequestCallBack callback) {
		
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		
		leaderboard.id = GetRealLeaderboardID(leaderboardId);
		leaderboard.LoadScores(success =>
        {
            Debug.Log("With object received " + leaderboard.scores.Length + " scores");
            LeaderboardInfo info = new LeaderboardInfo();
            string currentUserId = Social.localUser.id;
            /// We get the entries
            if (leaderboard.scores.Length > 0)
            {
                Debug.Log("Gateway received " + leaderboard.scores.Length + " scores from " +
                    leaderboard.scores[0].leaderboardID);
                int scoreIndex = 0;
                foreach (IScore score in leaderboard.scores)
                {
                    print(score.rank + " rank, value " + score.value +  ", i: "+scoreIndex);
                    // Entries stop at entryCount, but the scan continues to find the local player.
                    if (scoreIndex < entryCount) {
						print ("Adding entry");
                        info.AddLeaderBoardEntry(score.rank, score.userID, score.value);
					}
                    scoreIndex++;
                    if (score.userID == currentUserId)
                    {
                        info.SetPlayerEntry(new LeaderboardEntry(score.rank, Social.localUser.userName, score.value));
                    }
                }
            }
            else
                Debug.Log("No scores have been loaded.");
				// Runs even when no scores loaded, then with an empty id list; entries carry user
				// ids at this point.
				List<string> userIds = new List<string>();
				for (int i = 0;i < info.Entries.Count;i++) {
					userIds.Add(info.Entries[i].PlayerName);
				}
				LeaderboardInfo realInfo = new LeaderboardInfo();
				Social.LoadUsers(userIds.ToArray(), result => {
					for (int i = 0;i < result.Length;i++) {
						// The i-th returned user supplies the name for the i-th entry.
						realInfo.AddLeaderBoardEntry(info.Entries[i].Rank,result[i].userName, info.Entries[i].Time);
					}
					realInfo.SetPlayerEntry(info.PlayerEntry);
					callback(realInfo);
				});
            
        });
	}
	
	public override void HandleShowLeaderboardUI(string leaderboardId) {
		
	}
	
	public override void Authenticate(SuccessCallBack callback) {
		Social.localUser.Authenticate((bool result) => {
			callback(result);
		});
	}
	
	public override bool HandleIsAuthenticated() {
		return Social.localUser.authenticated;
	}
}
