using UnityEngine;

/// <summary>
/// Shifts a UI element along x by how much wider the screen is than the reference ratio, undoing
/// MapContentPositionSetter's shift so the element keeps its place against the screen edge.
/// </summary>
public class AdjustPositionToScreenSize : MonoBehaviour 
{
	public float moveScale;
	public float referenceRatio = 1.33333333f;
	
	private Vector2 startPosition;
	private bool startPositionRead;
	
	/// <summary>
	/// The authored position is read on the first call, which may come before this Awake.
	/// </summary>
	public void SetPosition ()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		if(!startPositionRead)
		{
			startPosition = rectTransform.anchoredPosition;
			startPositionRead = true;
		}
		float ratio = (float)Screen.width / Screen.height;
		rectTransform.anchoredPosition = startPosition + Vector2.right * ((ratio - referenceRatio) * moveScale);
	}
}
