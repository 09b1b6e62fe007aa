/*
 * Connects the leaderboard abstraction to Unity's Social API for Game Center, turning in-game ids
 * into platform ids. Reading a board loads the scores and keeps the first entryCount as rank and
 * user-id entries, plus the local player's own entry. A second asynchronous call then resolves
 * user ids to display names before the result goes to the caller.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

public class GameCenterLeaderboardGateway : LeaderboardGateway {
	
	public static string GetRealLeaderboardID(string leaderboardId) {

		// "level 1" becomes "LEVEL_1_LIVE".
		return leaderboardId.Replace(" ","_").ToUpper() + "_LIVE";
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
                    // Only the first entryCount scores become entries, but every score is checked
                    // for the local player.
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
				// Runs whether or not scores loaded; entries hold user ids here, which LoadUsers
				// turns into names.
				List<string> ids = new List<string>();
				for (int i = 0;i < info.Entries.Count;i++) {
					ids.Add(info.Entries[i].PlayerName);
				}
				LeaderboardInfo realInfo = new LeaderboardInfo();
				Social.LoadUsers(ids.ToArray(), result => {
					for (int i = 0;i < result.Length;i++) {
						// Pairs the i-th loaded user with the i-th entry, keeping its rank and
						// time.
						realInfo.AddLeaderBoardEntry(info.Entries[i].Rank,result[i].userName, info.Entries[i].Time);
					}
					// The player entry was already built with the local user's name.
					realInfo.SetPlayerEntry(info.PlayerEntry);
					callback(realInfo);
				});
            
        });
	}
	
	public override void HandleShowLeaderboardUI(string leaderboardId) {
		// Opens the native board with all-time scores.
		GameCenterPlatform.ShowLeaderboardUI(GetRealLeaderboardID(leaderboardId),TimeScope.AllTime);
	}
	
	public override void Authenticate(SuccessCallBack callback) {
		Social.localUser.Authenticate((bool result) => {
			callback(result);
		});
	}
	
	public override bool HandleIsAuthenticated() {
		// Reports the Social API's local-user state.
		return Social.localUser.authenticated;
	}
}
