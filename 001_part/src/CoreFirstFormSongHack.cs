/*
 * After its Activate signal it survives the next scene load. If that load is the same level again,
 * it stops all sound and restarts the song. Either way it then destroys itself.
 */
using UnityEngine;

public class CoreFirstFormSongHack : MonoBehaviour 
{
	public string stopAllEventName;
	public string songEventName;
	
	private static CoreFirstFormSongHack instance;
	private string levelName;
	private bool activated;
	
	[Signal]
	private void Activate()
	{
		levelName = Application.loadedLevelName;
		DontDestroyOnLoad(gameObject);
		
		activated = true;
	}
	
	private void OnLevelWasLoaded()
	{		
		if(!activated)
		   return;
		
		if(Application.loadedLevelName == levelName)
		{
			SoundManager.PlaySound(stopAllEventName);
			SoundManager.PlaySound(songEventName);
		}
		
		Destroy(gameObject);
	}
}
