using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Breaks a body into its BodyParts: after a delay every part is launched sideways, away from the
/// centre, and ResetBodyParts puts them back in place for reuse.
/// </summary>
public class SplitToPieces : MonoBehaviour 
{
	/// <summary>
	/// Filled from the children in Awake when left empty.
	/// </summary>
	public List<BodyPart> bodyParts;
	
	void Awake()
	{
		if(bodyParts == null || bodyParts.Count < 1)
		   bodyParts = new List<BodyPart>(GetComponentsInChildren<BodyPart>());
		
		// Each part's start pose is recorded for ResetPart, and the part stays inert until the split.
		for(int i = 0; i < bodyParts.Count; i++)
		{
			BodyPart part = bodyParts[i];
			part.parent = part.transform.parent;
			part.startLocalPosition = part.transform.localPosition;
			part.startLocalRotation = part.transform.localRotation;
			part.startLocalScale = part.transform.localScale;
			part.enabled = false;
			
			if(part.collider2D)
			   part.collider2D.enabled = false;
			
			if(part.rigidbody2D)
			   part.rigidbody2D.isKinematic = true;
		}
	}
	
	public void Activate(float delay)
	{
		Invoke("Split", delay);
	}
	
	private void Split()
	{
		for(int i = 0; i < bodyParts.Count; i++)
		{
			BodyPart part = bodyParts[i];
			// Parts left of the centre fly left, the others right.
			part.SetDirection(part.transform.position.x < transform.position.x ? -1 : 1);
			part.Activate();
		}
	}
	
	public void ResetBodyParts()
	{
		CancelInvoke("Split");
		
		for(int i = 0; i < bodyParts.Count; i++)
		{
			bodyParts[i].ResetPart();
		}
	}
}
