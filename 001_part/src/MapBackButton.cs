/*
 * On the map, Escape or the gamepad start button closes the leaderboard if it is open and
 * otherwise opens the main menu; input is ignored while a level unlock plays.
 */
using UnityEngine;

public class MapBackButton : MonoBehaviour {
	public LevelUnlocker levelUnlocker;
	public MainMenuButton mainMenuButton;
	public ContinueButton continueButton;
	public SteamLeaderboardPopulator steamLeaderboard;

	void Update() {
		if (levelUnlocker.Unlocking)
			return;

		if (Input.GetKeyDown(KeyCode.Escape) || GamepadInputManager.StartButtonDown) {
			if (steamLeaderboard.Activated) {
				steamLeaderboard.Close();
			} else {
				mainMenuButton.ActivateWithAndroidBackButton();
			}
		}
	}
}
