using UnityEngine;

/// <summary>
/// Moves the object from its start position by offset times the motion's curve value. With
/// moveAtStart off it waits, its motion reading Off, until ActivateOpen; a non-looping motion stops
/// at its end.
/// </summary>
public class PlatformMover : MonoBehaviour 
{
	public CurveTicker motion;
	public Vector3 offset;
	public bool moveAtStart = true;
	
	private Vector3 startPosition;
	private bool moving;
	
	void Awake()
	{
		moving = moveAtStart;
		
		// A waiting mover sits at the end of its motion, so it reads as Off (idle) until opened.
		if(!moving)
		   motion.SetTime(motion.MaxTime);
	}
	
	void Start()
	{
		startPosition = transform.localPosition;
	}
	
	void FixedUpdate()
	{
		if(!moving)
		   return;
		
		motion.Tick();
		transform.localPosition = startPosition + offset * motion.Value;
		
		if(motion.Off)
		   moving = false;
	}
	
	/// <summary>
	/// Runs the motion forward from its current time; MapSectionOpener resets it first.
	/// </summary>
	public void ActivateOpen()
	{
		motion.SetDirection(CurveTicker.Direction.forward);
		moving = true;
	}
}
