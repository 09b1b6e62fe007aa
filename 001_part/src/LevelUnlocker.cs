/*
 * Plays the animation that unlocks a new level on the map. Activate places the scroller at its
 * current curve value and blocks raycasts. It then uses Invoke to schedule three delayed steps:
 * enabling scrolling, unlocking the button's path and removing the blocker. While enabled,
 * FixedUpdate moves the scroller along the curve from the previous button toward the new one.
 * Unlocking stays true until the blocker is removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlocker : MonoBehaviour
{
	public Image rayCastBlocker;
	
	public CurveTicker scrollMotion;
	public float cameraDelay;
	public float unlockDelay;
	public float raycastBlockerLifeTime;
	public float dotDelay;
	
	private float startPosition;
	private float distance;
	/// <summary>
	/// Only 97% of the distance is travelled; for example, a start of 0 and a target of -1000 end
	/// at -970.
	/// </summary>
	private const float amountOfPathUsed = 0.97f;
	
	private RectTransform scroller;
	private LevelButton unlockButton;
	
	private bool unlocking;
	public bool Unlocking 
	{
		get { return unlocking; }
	}

	public void Activate(float startFromPosition, float targetXPosition, RectTransform mapScroller, LevelButton levelButton, LevelButton previousButton)
	{
		unlocking = true;
		previousButton.AnimateStars();
		
		scroller = mapScroller;
		
		startPosition = startFromPosition;
		distance = targetXPosition - startPosition;
		
		// Puts the map at the curve's current point at once, before ActivateScrolling is invoked
		// after cameraDelay.
		SetScrollerPosition();
		
		Invoke("ActivateScrolling", cameraDelay);
		
		unlockButton = levelButton;
		Invoke("UnlockLevel", unlockDelay);
		
		rayCastBlocker.gameObject.SetActive(true);
		Invoke("UnBlockRaycasts", raycastBlockerLifeTime);
		
		// Passes dotDelay to LevelPath's static setter, which is applied to the path objects.
		LevelPath.SetPathObjectUnlockDelay(dotDelay);
	}	
	
	void UnBlockRaycasts ()
	{
		unlocking = false;
		rayCastBlocker.gameObject.SetActive(false);
	}

	void UnlockLevel() 
	{
		unlockButton.UnlockPath();
	}

	void ActivateScrolling ()
	{
		enabled = true;
	}
	
	void FixedUpdate ()
	{
		scrollMotion.Tick ();
		if (scrollMotion.Off)
		{
			// The component disables itself, but this step still writes the final curve position
			// below.
			enabled = false;
		}
		float newX = startPosition + scrollMotion.Value * distance * amountOfPathUsed;
		scroller.anchoredPosition = new Vector2 (newX, scroller.anchoredPosition.y);
	}

	void SetScrollerPosition ()
	{
		float newX = startPosition + scrollMotion.Value * distance * amountOfPathUsed;
		scroller.anchoredPosition = new Vector2 (newX, scroller.anchoredPosition.y);
	}
}
