using UnityEngine;

/// <summary>
/// MapContentPositionSetter places the map content for the screen ratio once, in Awake; this
/// repeats that shift when the resolution changes while the map is shown.
/// </summary>
public class MapContentPositioningHackForResolutionChanging : MonoBehaviour 
{
	/// <summary>
	/// Both are taken from a MapContentPositionSetter on the same object when there is one.
	/// </summary>
	public float moveScale;
	public AdjustPositionToScreenSize continueButtonAdjuster;
	
	private float ratio;
	private bool initialized;
	
	public void Initialize ()
	{
		MapContentPositionSetter setter = GetComponent<MapContentPositionSetter>();
		if(setter)
		{
			moveScale = setter.moveScale;
			continueButtonAdjuster = setter.continueButtonAdjuster;
		}
		ratio = (float)Screen.width / Screen.height;
		initialized = true;
	}
	
	void Update ()
	{
		float newRatio = (float)Screen.width / Screen.height;
		if(!initialized || newRatio == ratio)
		{
			return;
		}
		// Same rule as MapContentPositionSetter: a wider screen moves the content left.
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.anchoredPosition += Vector2.right * ((ratio - newRatio) * moveScale);
		ratio = newRatio;
		if(continueButtonAdjuster)
		{
			continueButtonAdjuster.SetPosition ();
		}
	}
}
