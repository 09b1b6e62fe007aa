/*
 * Starts level music in Start unless the scene was reloaded after a death, first stopping the
 * previous level's music if its stop event differs. Static flags survive scene loads; the mole
 * boss hack makes one death restart replay the music anyway.
 */
using UnityEngine;

public class LevelSong : MonoBehaviour
{
	public string startEvent;
	public string stopEvent;
	static string previousStopEvent = string.Empty;

	static bool restartWithDeath;
	static bool moleBossRestartHackEnabled;

	void Start()
	{
		if(!restartWithDeath)
		{
			if(previousStopEvent != stopEvent)
				SoundManager.PlaySound(previousStopEvent);

			SoundManager.PlaySound(startEvent);

			previousStopEvent = stopEvent;
		}
		else
		{
			restartWithDeath = false;
		}
	}

	public void StopMusic()
	{
		SoundManager.PlaySound(stopEvent);
	}

	public static void LevelRestartedWithDeath()
	{
		if(moleBossRestartHackEnabled)
		{
			moleBossRestartHackEnabled = false;
			return;
		}

		restartWithDeath = true;
	}

	public static void ActivateMoleBossRestartHack()
	{
		moleBossRestartHackEnabled = true;
	}
}
