/*
 * Shows or hides the main menu button, and when pressed, scrolls the map back to where it was at
 * Awake. Every physics step, HandleVisibility sets the animator's Visible flag from the scroller's
 * x, unless this button or the ContinueButton is animating. While a level is unlocking, the button
 * is hidden. Activate points the desktop scroller at the menu, blocks raycasts and starts the
 * curve. FixedUpdate moves the map until the curve is Off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour 
{
	public float visibilityThreshold;
	public Animator animator;
	public Image rayCastBlocker;
	
	public RectTransform mapScoller;
	
	public CurveTicker scrollMotion;
	
	public ContinueButton continueButton;
	
	private float distance;
	private float motionStartPosition;
	private float scrollerStartPosition;
	
	private bool animating;
	
	public LevelUnlocker unlocker;
	
	public DesktopMapScroller desktopMapScroller;
	
	void Awake ()
	{
		// The menu position is whatever x the scroller has at Awake; it is read before other
		// scripts move the map this frame.
		scrollerStartPosition = mapScoller.anchoredPosition.x;
		HandleVisibility();
	}

	void FixedUpdate () 
	{
		HandleVisibility();
		
		if (!animating)
		{
			return;
		}
		scrollMotion.Tick ();
		if (scrollMotion.Off)
		{
			rayCastBlocker.gameObject.SetActive (false);
			animating = false;
			mapScoller.anchoredPosition = new Vector2 (scrollerStartPosition, mapScoller.anchoredPosition.y);
		}
		else
		{
			float newX = motionStartPosition + scrollMotion.Value * distance;
			mapScoller.anchoredPosition = new Vector2 (newX, mapScoller.anchoredPosition.y);
		}
	}

	void HandleVisibility ()
	{
		// Leaves the Visible flag unchanged while either scroll animation runs, so the button does
		// not flicker mid-motion.
		if(animating || continueButton.enabled)
		{
			return;
		}
		if(unlocker.Unlocking)
		{
			animator.SetBool ("Visible", false);
		}
		else
		{
			// The button shows only when the map has scrolled to or past the threshold toward
			// smaller x.
			bool visible = mapScoller.anchoredPosition.x <= visibilityThreshold;
			animator.SetBool ("Visible", visible);
		}
	}
	
	public void Activate ()
	{
		desktopMapScroller.SetInitialTarget (desktopMapScroller.menuHackButton);
		desktopMapScroller.EnterMenu ();
		rayCastBlocker.gameObject.SetActive(true);
		scrollMotion.ResetMotion();
		motionStartPosition = mapScoller.anchoredPosition.x;
		distance = scrollerStartPosition - motionStartPosition;
		animating = true;
		animator.SetBool ("Visible", false);
	}
	
	/// <summary>
	/// Returns false when the button is hidden, already animating or the continue scroll is
	/// running, so the caller can handle the back press another way.
	/// </summary>
	public bool ActivateWithAndroidBackButton ()
	{
		bool visible = mapScoller.anchoredPosition.x <= visibilityThreshold;
		if(animating || !visible || continueButton.enabled)
		{
			return false;
		}
		
		Activate ();
		return true;
	}
}
