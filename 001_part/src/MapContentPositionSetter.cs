/*
 * Shifts this RectTransform sideways at Awake in proportion to how much the screen's aspect ratio
 * differs from 4:3. It then tells the continue button adjuster to recompute its position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapContentPositionSetter : MonoBehaviour 
{
	public float moveScale;
	
	public AdjustPositionToScreenSize continueButtonAdjuster;
	
	void Awake ()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		// A 4:3 screen gives 0; 16:9 (about 1.778) with a moveScale of 100 gives about -44.4, a
		// shift to the left.
		float translation = (1.33333333f - ((float)Screen.width/Screen.height)) * moveScale;
		rectTransform.anchoredPosition += Vector2.right * translation;
		
		continueButtonAdjuster.SetPosition();
	}
}
