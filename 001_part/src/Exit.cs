using UnityEngine;

/// <summary>
/// The level's goal, a trigger under the "Exit"-tagged object. The hero entering it finishes the
/// level: input and the pause button stop, ScoreManager saves the run, the exit camera pans and,
/// when set, the exit screen comes up.
/// </summary>
public class Exit : MonoBehaviour
{
	public GameObject exitScreen;
	public float exitScreenDelay = 1;

	bool levelFinished;

	public bool LevelFinished
	{
		get { return levelFinished; }
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (levelFinished)
			return;

		Ninja ninja = other.GetComponent<Ninja>();
		if (!ninja || ninja.Dead)
			return;

		levelFinished = true;
		ninja.StopAttacking();
		ninja.StopMoving();

		InputManager inputManager = Camera.main.GetComponent<InputManager>();
		if (inputManager)
			inputManager.InputOff();

		// No pause during the exit: InGameBackButton reads the disabled collider as the exit's start.
		PauseButton pauseButton = Camera.main.GetComponentInChildren<PauseButton>();
		if (pauseButton)
			pauseButton.collider2D.enabled = false;

		ScoreManager scoreManager = Camera.main.GetComponent<ScoreManager>();
		if (scoreManager)
			scoreManager.FinishLevel();

		CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
		if (cameraFollow)
			cameraFollow.ActivateExitCamera();

		if (exitScreen)
			Invoke("ShowExitScreen", exitScreenDelay);
	}

	void ShowExitScreen()
	{
		exitScreen.SetActive(true);
	}
}
