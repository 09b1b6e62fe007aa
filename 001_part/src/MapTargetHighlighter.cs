using UnityEngine;

/// <summary>
/// Highlight that sits on the current level button and glides to the button the map scroller
/// selects; after an unlock it shows only once the new button has opened.
/// </summary>
public class MapTargetHighlighter : MonoBehaviour 
{
	/// <summary>
	/// Optional; when set, the highlight follows its selected level button.
	/// </summary>
	public DesktopMapScroller mapScroller;
	/// <summary>
	/// Optional child holding the shown part, hidden while an unlock runs.
	/// </summary>
	public GameObject visual;
	public float lerpSpeed = 10.0f;
	public float unlockAppearDelay = 2.0f;
	
	private Transform target;
	
	public void SetInitialTarget (Transform newTarget, bool unlocking)
	{
		target = newTarget;
		transform.position = target.position;
		if(unlocking && visual)
		{
			visual.SetActive (false);
			Invoke ("Appear", unlockAppearDelay);
		}
	}
	
	void Appear ()
	{
		visual.SetActive (true);
	}
	
	void Update ()
	{
		if(mapScroller && mapScroller.ButtonToMoveTo && mapScroller.ButtonToMoveTo.GetComponent<LevelButton>())
		{
			target = mapScroller.ButtonToMoveTo;
		}
		if(!target)
		{
			return;
		}
		transform.position = Vector3.Lerp (transform.position, target.position, Mathf.Min (1.0f, lerpSpeed * Time.deltaTime));
	}
}
