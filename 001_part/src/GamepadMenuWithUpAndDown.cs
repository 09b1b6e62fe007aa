using UnityEngine;

/// <summary>
/// Settings menu for the gamepad: enabled only while the menu is open (Open/Close), when the
/// vertical stick steps its active button through buttons, first to last being top to bottom.
/// </summary>
public class GamepadMenuWithUpAndDown : GamepadMenu 
{
	public float stickThreshold = 0.4f;
	/// <summary>
	/// Seconds between steps while the stick is held.
	/// </summary>
	public float repeatDelay = 0.3f;
	
	private int index;
	private float nextStepTime;
	
	protected override void Awake ()
	{
		base.Awake ();
		enabled = false;
	}
	
	public void Open ()
	{
		gameObject.SetActive (true);
		enabled = true;
	}
	
	public void Close ()
	{
		enabled = false;
	}
	
	void OnEnable ()
	{
		overlayMenu = this;
		index = 0;
		if(buttons.Length > 0)
		{
			SetActiveButton (buttons[0]);
		}
	}
	
	void OnDisable ()
	{
		if(overlayMenu == this)
		{
			overlayMenu = null;
		}
	}
	
	protected override void Update ()
	{
		float vertical = GamepadInputManager.GamepadOn ? Input.GetAxis ("Vertical") : 0.0f;
		if(Mathf.Abs (vertical) < stickThreshold)
		{
			// Released: the next push steps at once.
			nextStepTime = 0.0f;
		}
		else if(Time.realtimeSinceStartup >= nextStepTime && buttons.Length > 0)
		{
			index = Mathf.Clamp (index + (vertical > 0 ? -1 : 1), 0, buttons.Length - 1);
			SetActiveButton (buttons[index]);
			nextStepTime = Time.realtimeSinceStartup + repeatDelay;
		}
		base.Update ();
	}
}
