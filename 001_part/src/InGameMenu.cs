using UnityEngine;

/// <summary>
/// Pause menu: stops time while shown; resumes play or returns to the map through the loading
/// screen.
/// </summary>
public class InGameMenu : MonoBehaviour 
{
	public string resumeSoundEvent = "";
	
	private PauseButton pauseButton;
	private float timeScaleBeforePause = 1.0f;
	private bool paused;
	
	/// <summary>
	/// Hidden until a pause, whether the scene starts with it active or not.
	/// </summary>
	void Awake ()
	{
		if(!paused)
		{
			gameObject.SetActive (false);
		}
	}
	
	public void Activate (PauseButton button)
	{
		if(paused)
		{
			return;
		}
		pauseButton = button;
		paused = true;
		timeScaleBeforePause = Time.timeScale;
		Time.timeScale = 0.0f;
		gameObject.SetActive (true);
	}
	
	public void ResumeGame ()
	{
		SoundManager.PlaySound (resumeSoundEvent);
		paused = false;
		// A pause taken at time scale 0 would otherwise never end.
		Time.timeScale = timeScaleBeforePause > 0.0f ? timeScaleBeforePause : 1.0f;
		gameObject.SetActive (false);
		if(pauseButton)
		{
			pauseButton.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Time runs again so the loading screen can play; the menu stays up under it.
	/// </summary>
	public void ReturnToMap ()
	{
		Time.timeScale = 1.0f;
		LoadingScreen.instance.ActivateToMap ();
	}
}
