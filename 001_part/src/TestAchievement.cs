/*
 * Reports the named achievement at full progress of 100 through the shared gateway.
 */
using UnityEngine;

public class TestAchievement : MonoBehaviour {
	public void Achieve(string achievement) {
		AchievementGateway.ReportProgress(achievement, 100);
	}
}
