/*
 * Sets up the level map on load from saved progress. Awake locks unreached buttons, shows stars on
 * reached ones and records the scroller x for the continue scroll. It also positions the
 * progression blocker and runs the resolution position hacks. After a played level, it either
 * starts LevelUnlocker for a newly reached level or jumps to the finished level. It then points
 * both target highlighters at it. GetButtonPositionForMapScroller turns a button into the scroller
 * x that brings it into view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapInitializer : MonoBehaviour 
{
	public MapProgressionBlocker progressionBlocker;
	public List<LevelButton> levelButtons;
	public RectTransform mapScroller;
	public float mapScrollerOffset;
	public LevelUnlocker levelUnlocker;
	
	public bool debugUnlock;
	
	private float startXPos;
	public float StartXPos 
	{
		get { return startXPos; }
	}

	public MapTargetHighlighter mapTargetHighlighter;
	
	public DesktopMapScroller desktopMapScroller;
	public MapContentPositioningHackForResolutionChanging resolutionContentPositioningHack;
	public MapStartMenuPositionHack startMenuPositionHack;

	void Awake () 
	{
		if(debugUnlock)
		{
			PersistingManager.newHighestLevel = true;
		}
		int levelNumber = DataManager.GetHighestPassedLevel ();

		int highestPassed = levelNumber;
		// Converts the highest passed level into a count of reachable buttons: -1 (nothing saved)
		// becomes 2, and 5 becomes 6.
		if(levelNumber < 0)
		{
			levelNumber = 1;
		}
		levelNumber++;
		
		for (int i = levelNumber; i < levelButtons.Count; i++) 
		{
			levelButtons[i].Lock ();
		}

		// Reads saved stars only for reachable buttons, and stops at the end of the list.
		for (int i = 0; i < levelNumber; i++) 
		{
			if(i >= levelButtons.Count)
			{
				break;
			}
			int stars = DataManager.GetLevelStars (levelButtons[i].sceneName);
			levelButtons[i].HideStars (stars);
		}
		
		if(levelNumber > levelButtons.Count)
		{
			levelNumber = levelButtons.Count;
		}
		
		// StartXPos is the scroller x for the last reachable button; ContinueButton scrolls back
		// to it.
		startXPos = GetButtonPositionForMapScroller(levelButtons[levelNumber - 1]);

		int currentLevel = PersistingManager.CurrentLevel;
		if(currentLevel < 1)
		{
			// With no current level, the value falls back to the reachable count and is used only
			// for the checks below.
			currentLevel = levelNumber;
		}
		float initialPosition = mapScroller.anchoredPosition.x + mapScrollerOffset;
		bool unlocking = false;
		if(PersistingManager.newHighestLevel)
		{
			PersistingManager.newHighestLevel = false;
			// Unlocking happens only when a new highest level was passed and a button exists past
			// it; the flag is cleared either way.
			if(currentLevel < levelButtons.Count)
			{
				unlocking = true;
			}
		}
		progressionBlocker.Activate (highestPassed, unlocking);
		if(!unlocking)
		{
			// Without unlocking, the level number becomes the zero-based index of the finished
			// button; with unlocking, it stays on the next button, the one being unlocked.
			currentLevel--;
		}
		if(currentLevel >= levelButtons.Count)
		{
			currentLevel = levelButtons.Count - 1;
		}

		LevelButton finishedButton = levelButtons[currentLevel];
		float finalPosition = GetButtonPositionForMapScroller(finishedButton);
		// Scroller x is the negated button x, so Min keeps the position further along the map.
		finalPosition = Mathf.Min (initialPosition, finalPosition);

		if(highestPassed < 36)
		{
			levelButtons[levelButtons.Count - 1].gameObject.SetActive(false);
		}

		// These run before the early return, so they apply on the first visit too.
		resolutionContentPositioningHack.Initialize();
		startMenuPositionHack.RepositionForResolutionChange();
		if(PersistingManager.CurrentLevel < 1 && !debugUnlock)
		{
			return;
		}
				
		LevelButton finishedLevelButton = null;
		if(unlocking)
		{
			LevelButton previousButton = levelButtons[currentLevel - 1];
			
			float previousPosition = GetButtonPositionForMapScroller(previousButton);
			
			// The newly reached button is locked again; LevelUnlocker calls its UnlockPath after
			// its delay.
			finishedButton.Lock ();
			
			levelUnlocker.Activate (previousPosition, finalPosition, mapScroller, finishedButton, previousButton);
			finishedLevelButton = previousButton;
		}
		else
		{
			mapScroller.anchoredPosition = new Vector2 (finalPosition, mapScroller.anchoredPosition.y);
			if(PersistingManager.newStarScore)
			{
				finishedButton.AnimateStars();
				PersistingManager.newStarScore = false;
			}
			finishedLevelButton = finishedButton;
			finishedButton.PopUpWithoutSound();
		}

		if(PersistingManager.newLargeSpirit)
		{
			PersistingManager.newLargeSpirit = false;
			finishedLevelButton.LargeSpiritAppear();
		}

		mapTargetHighlighter.SetInitialTarget (levelButtons[currentLevel].transform, unlocking);
		desktopMapScroller.SetInitialTarget (levelButtons[currentLevel].transform);

	}

	/// <summary>
	/// Reparents the button under the scroller's parent for a moment, so its anchoredPosition is in
	/// the scroller's space, then restores the parent. A button at x 800 gives -800 plus
	/// mapScrollerOffset.
	/// </summary>
	public float GetButtonPositionForMapScroller(LevelButton levelButton)
	{
		RectTransform levelTransform = levelButton.GetComponent<RectTransform> ();
		
		Transform originalParent = levelTransform.transform.parent;
		levelTransform.transform.parent = mapScroller.parent;
		
		float finalPosition = -levelTransform.anchoredPosition.x + mapScrollerOffset;
		
		levelTransform.transform.parent = originalParent;

		return finalPosition;
	}
}
