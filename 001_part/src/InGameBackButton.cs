using UnityEngine;

public class InGameBackButton : MonoBehaviour {
	public PauseButton pauseButton;
	public InGameMenu inGameMenu;

	/// <summary>
	/// Seconds after the exit starts before a back press may return to the map.
	/// </summary>
	static float exitInputDelay = 4;
	bool exitHappened;
	bool waitingForExitInput;

	void Update() {

		// A disabled pause collider marks the start of the exit animation.
		if (!exitHappened && !pauseButton.collider2D.enabled) {
			// Set once so the delay is scheduled only once, even if exit end is never detected.
			exitHappened = true;	// in case of failing to detect when exit is finished
			Invoke("WaitForExitInput", exitInputDelay);
		}
		
		// Without a gamepad only Escape counts; with one only Start counts.
		if (!GamepadInputManager.GamepadOn && !Input.GetKeyDown(KeyCode.Escape))
			return;

		if (GamepadInputManager.GamepadOn && !GamepadInputManager.StartButtonDown)
			return;


		if (exitHappened) {					// exit anim in action
			if (waitingForExitInput) {
				inGameMenu.ReturnToMap();
				// Disabled so repeated presses cannot trigger the return twice.
				enabled = false;
			}
		}

		else if (pauseButton.gameObject.activeSelf) {	// pause for the first time
			pauseButton.ActivateInGameMenu();
		}

		else if (inGameMenu.gameObject.activeSelf) {	// resume from pause menu
			inGameMenu.ResumeGame();
		}
	}

	void WaitForExitInput() {
		waitingForExitInput = true;
	}
}
