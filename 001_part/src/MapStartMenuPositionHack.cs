using UnityEngine;

/// <summary>
/// Keeps the start menu at its place against the screen's left edge for any screen ratio, also
/// when the resolution changes while the map is shown.
/// </summary>
public class MapStartMenuPositionHack : AdjustPositionToScreenSize 
{
	private bool positioned;
	private int screenWidth;
	private int screenHeight;
	
	void Update ()
	{
		if(positioned && (Screen.width != screenWidth || Screen.height != screenHeight))
		{
			RepositionForResolutionChange ();
		}
	}
	
	public void RepositionForResolutionChange ()
	{
		SetPosition ();
		positioned = true;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
}
