using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu used with a gamepad: one of its buttons is active, the highlight sits on it and the right
/// trigger presses it. GamepadMenuNavigator or the menu itself moves the active button.
/// </summary>
public class GamepadMenu : MonoBehaviour 
{
	public Button[] buttons = new Button[0];
	/// <summary>
	/// Optional marker (the crosshair) kept on the active button.
	/// </summary>
	public Transform highlight;
	/// <summary>
	/// Optional; when set, the trigger presses only while the map is in menu mode.
	/// </summary>
	public DesktopMapScroller mapScroller;
	
	/// <summary>
	/// An open menu drawn over the others (the settings menu); the others ignore the trigger
	/// meanwhile.
	/// </summary>
	protected static GamepadMenu overlayMenu;
	/// <summary>
	/// The frame whose trigger press a menu took: one press acts in one menu only, whichever
	/// updates first.
	/// </summary>
	private static int pressFrame = -1;
	
	private Button active;
	public Button activeButton 
	{
		get { return active; }
	}
	
	protected virtual void Awake ()
	{
		if(!active && buttons.Length > 0)
		{
			active = buttons[0];
		}
	}
	
	public void SetActiveButton (Button button)
	{
		active = button;
	}
	
	protected virtual void Update ()
	{
		if(!active)
		{
			return;
		}
		if(highlight)
		{
			highlight.position = active.transform.position;
		}
		if(!GamepadInputManager.GamepadOn || (overlayMenu && overlayMenu != this))
		{
			return;
		}
		if(mapScroller && !mapScroller.MenuModeOn)
		{
			return;
		}
		if(GamepadInputManager.RightTriggerDown && pressFrame != Time.frameCount)
		{
			pressFrame = Time.frameCount;
			active.onClick.Invoke ();
		}
	}
}
