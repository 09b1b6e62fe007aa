/*
 * Scrolls the map back to the start position recorded by MapInitializer and blocks raycasts while
 * it moves. Activate saves the current x and the distance to go, pops up the highest passed
 * level's button and enables the component. FixedUpdate then follows the curve until it reports
 * Off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour 
{
	public Image rayCastBlocker;
	public RectTransform mapScoller;
	
	public CurveTicker scrollMotion;
	
	public MapInitializer mapInitializer;
	
	private float distance;
	private float startPosition;
	
	
	public DesktopMapScroller desktopMapScroller;
	
	void Awake ()
	{
		// The component stays disabled until Activate, so the map does not move on load.
		enabled = false;
	}
	
	void FixedUpdate ()
	{
		scrollMotion.Tick ();
		if (scrollMotion.Off)
		{
			rayCastBlocker.gameObject.SetActive (false);
			enabled = false;
			// Snaps to the exact target when the motion ends, so rounding in the curve leaves no
			// gap.
			mapScoller.anchoredPosition = new Vector2 (mapInitializer.StartXPos, mapScoller.anchoredPosition.y);
		}
		else
		{
			// For example, a start of -500 and a target of -200 give a distance of 300, so a curve
			// value of 0.5 puts the map at -350.
			float newX = startPosition + scrollMotion.Value * distance;
			mapScoller.anchoredPosition = new Vector2 (newX, mapScoller.anchoredPosition.y);
		}
	}
	
	public void Activate ()
	{
		rayCastBlocker.gameObject.SetActive(true);
		scrollMotion.ResetMotion();
		startPosition = mapScoller.anchoredPosition.x;
		distance = mapInitializer.StartXPos - startPosition;
		
		int levelIndex = DataManager.GetHighestPassedLevel();
		// Clamps a saved level index that runs past the button list to the last button.
		if (levelIndex >= mapInitializer.levelButtons.Count)
		{
			levelIndex = mapInitializer.levelButtons.Count - 1;
		}
		mapInitializer.levelButtons[levelIndex].PopUpWithoutSound();
		

		desktopMapScroller.ExitMenu ();
		desktopMapScroller.SetInitialTarget (desktopMapScroller.levelButtons[levelIndex + 1].transform);
		enabled = true;
	}
}
