using UnityEngine;

/// <summary>
/// Level flow. The player's first input starts the run, which zeroes the run time once; the
/// restart click after a death respawns the hero at the current checkpoint, or reloads the level
/// when no checkpoint was reached.
/// </summary>
public class GameManager : MonoBehaviour
{
	bool started;

	public void StartGame()
	{
		if (started)
			return;
		started = true;

		// The run is timed from the first input, not from the scene load.
		ScoreManager scoreManager = Camera.main ? Camera.main.GetComponent<ScoreManager>() : null;
		if (scoreManager)
			scoreManager.ResetTime();
	}

	public void FastRestart()
	{
		// Input comes back on, also when a grabbing enemy had switched it off.
		InputManager inputManager = FindObjectOfType<InputManager>();
		if (inputManager)
			inputManager.ResetInput();

		if (Checkpoint.currentCheckpoint)
		{
			Checkpoint.currentCheckpoint.Respawn();
			return;
		}

		// Only a reload runs LevelSong.Start again, so the song is told to play on through it.
		LevelSong.LevelRestartedWithDeath();
		Application.LoadLevel(Application.loadedLevel);
	}
}
