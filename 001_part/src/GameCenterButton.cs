/*
 * Opens the achievements screen through AchievementGateway when the button handler calls it.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour 
{
	public void ShowGameCenter ()
	{
		AchievementGateway.ShowAchievementsUI ();
	}
}
