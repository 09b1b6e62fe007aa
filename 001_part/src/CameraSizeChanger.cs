/*
 * Once something enters its trigger, eases the main orthographic camera toward a target size each
 * physics step and rescales the pause button in proportion. It stops when the size is close enough
 * or when the level ends.
 */
using UnityEngine;

public class CameraSizeChanger : MonoBehaviour
{
	public float targetSize;
	public float lerpSpeed;
	public float stopThreshold = .005f;
	float startSize;
	PauseButton pauseButton;
	Vector3 pauseButtonStartScale;
	Exit exit;
	
	void Awake () {
		enabled = false;
		startSize = Camera.main.orthographicSize;
		pauseButton = Camera.main.GetComponentInChildren<PauseButton>();
		if (pauseButton)
			pauseButtonStartScale = pauseButton.transform.localScale;
		exit = GameObject.FindGameObjectWithTag("Exit").GetComponentInChildren<Exit>();
	}
	
	void FixedUpdate () {
		if (exit.LevelFinished) {
			enabled = false;
			return;
		}
		HandleCameraSize();
		HandlePauseButton();
	}
	void HandleCameraSize () {
		// Example: size 5, target 7, lerpSpeed 2 and step 0.02 give 5.08.
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,targetSize,lerpSpeed * Time.fixedDeltaTime);
		if (Mathf.Abs(Camera.main.orthographicSize - targetSize) < stopThreshold) {
			Camera.main.orthographicSize = targetSize;
			enabled = false;
		}
	}
	void HandlePauseButton () {
		if (!pauseButton)
			return;
		pauseButton.SetPosition();
		// Scale follows the size ratio: start 5 and now 7 scale the button by 1.4.
		pauseButton.transform.localScale = pauseButtonStartScale * Camera.main.orthographicSize / startSize;
	}
	
	void OnTriggerEnter2D (Collider2D other){
		enabled = true;
	}
}
