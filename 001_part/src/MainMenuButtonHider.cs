/*
 * Sets the Visible flag on every listed animator from the map scroller's x each physics step. All
 * are shown at Awake, and afterwards only while x is at or above the threshold.
 */
using UnityEngine;

public class MainMenuButtonHider : MonoBehaviour 
{
	public Animator[] animators;

	public float threshold;
	public RectTransform mapScroller;

	void Awake () 
	{ 
		ToggleAnimators(true);
	}
	
	void FixedUpdate () 
	{
		ToggleAnimators(mapScroller.anchoredPosition.x >= threshold);
	}

	void ToggleAnimators (bool value)
	{
		for (int i = 0; i < animators.Length; i++) 
		{
			// Animators on inactive objects are skipped.
			if(animators[i].gameObject.activeInHierarchy)
			{
				animators[i].SetBool("Visible", value);
			}
		}
	}
}
