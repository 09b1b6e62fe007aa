/*
 * Routes static achievement calls to one platform subclass, which registers itself as the shared
 * instance in Start and persists across scene loads; any call made before that is silently
 * dropped.
 */
using UnityEngine;

public abstract class AchievementGateway : MonoBehaviour {
	public static AchievementGateway instance;

	protected virtual void Start() {
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	public static void ShowAchievementsUI() {
		if (!instance)
			return;

		instance.HandleShowAchievementsUI();
	}

	public static void ReportProgress(string achievementID, double progress) {
		if (!instance)
			return;

		instance.HandleReportProgress(achievementID, progress);
	}

	public abstract void HandleShowAchievementsUI();
	public abstract void HandleReportProgress(string achievementID, double progress);
}
