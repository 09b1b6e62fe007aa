using UnityEngine;

/// <summary>
/// Cover that slides over a map section while sections change; MapHiderStateController sets its
/// state from the cover's PlatformMover.
/// </summary>
public class MapPieceHider : MonoBehaviour 
{
	public enum State
	{
		idle,
		appearing,
		opening
	}
	
	/// <summary>
	/// Optional; gets the state as the integer parameter "State".
	/// </summary>
	public Animator animator;
	
	private State currentState = State.idle;
	public State CurrentState 
	{
		get { return currentState; }
	}
	
	public void SetState (State state)
	{
		if(state == currentState)
		{
			return;
		}
		currentState = state;
		if(animator)
		{
			animator.SetInteger ("State", (int)state);
		}
	}
}
