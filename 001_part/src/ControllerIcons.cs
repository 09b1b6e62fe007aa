/*
 * Follows the main camera and fires the Gamepad or Mouse trigger only when the input mode differs
 * from the one seen last frame.
 */
using UnityEngine;

public class ControllerIcons : MonoBehaviour {
	bool gamepadOn;
	public Animator animator;

	void Start() {
		DontDestroyOnLoad(gameObject);
		gamepadOn = GamepadInputManager.GamepadOn;
	}

	void Update() {
		transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);

		if (GamepadInputManager.GamepadOn && !gamepadOn) {
			animator.SetTrigger("Gamepad");
		} else if (!GamepadInputManager.GamepadOn && gamepadOn) {
			animator.SetTrigger("Mouse");
		}
		gamepadOn = GamepadInputManager.GamepadOn;
	}
}
