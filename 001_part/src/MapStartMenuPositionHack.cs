using UnityEngine;

/// <summary>
/// Keeps the start menu at its place against the screen's left edge for any screen ratio, also
/// when the resolution changes while the map is shown.
/// </summary>
public class MapStartMenuPositionHack : MonoBehaviour 
{
	public float moveScale;
	public float referenceRatio = 1.33333333f;
	
	private Vector2 startPosition;
	private bool startPositionRead;
	private int screenWidth;
	private int screenHeight;
	
	void Update ()
	{
		if(startPositionRead && (Screen.width != screenWidth || Screen.height != screenHeight))
		{
			RepositionForResolutionChange ();
		}
	}
	
	/// <summary>
	/// Offset from the authored position: (ratio - referenceRatio) * moveScale along x.
	/// </summary>
	public void RepositionForResolutionChange ()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		if(!startPositionRead)
		{
			startPosition = rectTransform.anchoredPosition;
			startPositionRead = true;
		}
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		float ratio = (float)screenWidth / (float)screenHeight;
		rectTransform.anchoredPosition = startPosition + Vector2.right * ((ratio - referenceRatio) * moveScale);
	}
}
