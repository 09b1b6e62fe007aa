using UnityEngine;

/// <summary>
/// Dotted path leading to a level button; its children are the dots, which appear one by one
/// when the level is unlocked.
/// </summary>
public class LevelPath : MonoBehaviour 
{
	private static float pathObjectUnlockDelay = 0.1f;
	
	public string dotSoundEvent = "";
	
	private int shownDots;
	
	/// <summary>
	/// Time between two dots appearing, for every path.
	/// </summary>
	public static void SetPathObjectUnlockDelay (float delay)
	{
		pathObjectUnlockDelay = delay;
	}
	
	/// <summary>
	/// Seconds from Unlock until the last dot shows.
	/// </summary>
	public float UnlockDuration 
	{
		get { return transform.childCount * pathObjectUnlockDelay; }
	}
	
	public void Hide ()
	{
		CancelInvoke ("ShowNextDot");
		for (int i = 0; i < transform.childCount; i++) 
		{
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
	
	public void Unlock ()
	{
		Hide ();
		shownDots = 0;
		ShowNextDot ();
	}
	
	void ShowNextDot ()
	{
		if(shownDots >= transform.childCount)
		{
			return;
		}
		transform.GetChild (shownDots).gameObject.SetActive (true);
		SoundManager.PlayParentedSound (dotSoundEvent, gameObject);
		shownDots++;
		Invoke ("ShowNextDot", pathObjectUnlockDelay);
	}
}
