/*
 * Each frame shows or hides the in-game cursor, its particles, sounds and animator according to
 * gamepad use and pause state.
 */
using UnityEngine;

public class CursorScaler : MonoBehaviour {
	public InGameCursor inGameCursor;
	public Animator animator;

	public Animator cursorAnimator;
	public bool minimizeWhenGamepad;

	public ParticleSystem[] particles;
	Exit exit;

	public InGameCursorSounds cursorSounds;

	void Start() {
		GameObject exitObject = GameObject.FindGameObjectWithTag("Exit");
		if (exitObject)
			exit = exitObject.GetComponentInChildren<Exit>();
	}

	float previousTimeScale = 1;

	void Update() {
		if (minimizeWhenGamepad) {
			ToggleVisibility(!GamepadInputManager.GamepadOn);
		}


		// This runs after the gamepad check and overrides it; with a gamepad, the cursor hides
		// while time scale is zero, and always once the level is finished.
		if (exit) {
			if (!exit.LevelFinished) {
				bool gamepadPaused = Time.timeScale == 0 && GamepadInputManager.GamepadOn;
				ToggleVisibility(!gamepadPaused);
			} else {
				bool show = !(GamepadInputManager.GamepadOn && exit.LevelFinished);
				ToggleVisibility(show);
			}
		} 
	}

	void ToggleVisibility(bool value) {
		if (cursorSounds) {
			cursorSounds.enabled = value;
		}

		animator.SetBool("Visible", value);
		ToggleParticles(value);
		cursorAnimator.enabled = value;
	}

	void ToggleParticles(bool value) {
		for (int i = 0; i < particles.Length; i++) {
			particles[i].enableEmission = value;
		}
	}
}
