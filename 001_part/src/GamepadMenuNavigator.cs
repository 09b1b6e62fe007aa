using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a GamepadMenu's active button to the nearest button in the pushed direction, as
/// DesktopMapScroller asks in menu mode.
/// </summary>
public class GamepadMenuNavigator : MonoBehaviour 
{
	public enum MoveDirection
	{
		up,
		down,
		left,
		right
	}
	
	public GamepadMenu menu;
	/// <summary>
	/// Seconds between steps while a direction is asked for on every frame (a held stick).
	/// </summary>
	public float repeatDelay = 0.3f;
	public string moveSoundEvent = "";
	
	private MoveDirection lastDirection;
	private int lastCallFrame = -10;
	private float lastStepTime;
	
	/// <summary>
	/// Returns true when there is no button to the right: control goes back to the map.
	/// </summary>
	public bool SelectButton (MoveDirection direction)
	{
		bool held = direction == lastDirection && Time.frameCount - lastCallFrame <= 1;
		lastDirection = direction;
		lastCallFrame = Time.frameCount;
		
		Button next = FindButton (direction);
		if(!next)
		{
			return direction == MoveDirection.right;
		}
		if(held && Time.realtimeSinceStartup - lastStepTime < repeatDelay)
		{
			return false;
		}
		menu.SetActiveButton (next);
		lastStepTime = Time.realtimeSinceStartup;
		SoundManager.PlaySound (moveSoundEvent);
		return false;
	}
	
	/// <summary>
	/// The active button's nearest neighbour ahead in the direction; sideways distance counts
	/// double, so buttons in line win. Inactive buttons are skipped.
	/// </summary>
	Button FindButton (MoveDirection direction)
	{
		Button current = menu.activeButton;
		if(!current)
		{
			return menu.buttons.Length > 0 ? menu.buttons[0] : null;
		}
		Vector2 forward = direction == MoveDirection.up ? Vector2.up : direction == MoveDirection.down ? -Vector2.up : direction == MoveDirection.left ? -Vector2.right : Vector2.right;
		Vector2 side = new Vector2 (forward.y, -forward.x);
		
		Button best = null;
		float bestScore = float.MaxValue;
		for (int i = 0; i < menu.buttons.Length; i++) 
		{
			Button button = menu.buttons[i];
			if(!button || button == current || !button.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector2 delta = button.transform.position - current.transform.position;
			float ahead = Vector2.Dot (delta, forward);
			if(ahead <= 0.001f)
			{
				continue;
			}
			float score = ahead + 2.0f * Mathf.Abs (Vector2.Dot (delta, side));
			if(score < bestScore)
			{
				bestScore = score;
				best = button;
			}
		}
		return best;
	}
}
