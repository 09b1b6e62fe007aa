/*
 * Limits how far the map can scroll from the highest passed level. Activate takes the first info
 * entry whose highestAllowedLevel is above that level. It resizes the scroll area and moves the
 * end marker and the blocking object to that entry's target. If the previous limit was just
 * reached, it plays the break-apart animation at the previous target. After a delay,
 * ParentTurdPieces moves the pieces under the scroll area.
 */
using UnityEngine;

[System.Serializable]
public class ProgressionBlockerInfo
{
	public int highestAllowedLevel;
	public float scrollTransformWidth;
	public Transform target;
}

public class MapProgressionBlocker : MonoBehaviour 
{
	public ProgressionBlockerInfo[] infos;
	
	public RectTransform scrollTransform;
	public Transform scrollContent;
	public Transform scrollEndHack;
	
	public Transform progressionTurd;
	public SplitToPieces unlockTurdPieces;
	public float unlockDelay;
	
	private Transform target;
	
	public void Activate (int highestPassedLevel, bool unlock)
	{
		for (int i = 0; i < infos.Length; i++) 
		{
			ProgressionBlockerInfo info = infos[i];
			if(highestPassedLevel < info.highestAllowedLevel)
			{
				// The content is detached during the resize, so changing the parent's size does
				// not move it; reattaching keeps its world position.
				scrollContent.parent = null;
				scrollTransform.sizeDelta = new Vector2 (info.scrollTransformWidth, scrollTransform.sizeDelta.y);
				scrollContent.parent = scrollTransform.transform;
				scrollEndHack.position = info.target.position;
				progressionTurd.position = info.target.position;
				if(unlock && i > 0)
				{
					ProgressionBlockerInfo previous = infos[i - 1];
					// The pieces play only when the player just passed the previous entry's exact
					// limit and an unlock is running.
					if(previous.highestAllowedLevel == highestPassedLevel)
					{
						unlockTurdPieces.transform.position = previous.target.position;
						unlockTurdPieces.Activate(unlockDelay);
						// The extra 0.1 seconds makes the reparenting run after the pieces
						// activate at unlockDelay.
						Invoke ("ParentTurdPieces", unlockDelay + 0.1f);
					}
				}
				break;
			}
		}
	}

	void ParentTurdPieces ()
	{
		for (int i = 0; i < unlockTurdPieces.bodyParts.Count; i++) 
		{
			unlockTurdPieces.bodyParts[i].transform.parent = scrollTransform.transform;
		}
	}
}
