/*
 * Fades an overlay image in to targetAlpha or out to zero at fadeSpeed per second. Activate shows
 * the object and fades in. Deactivate re-enables the component and fades out. The object is
 * deactivated once the alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOverlay : MonoBehaviour 
{
	public float targetAlpha;
	public float fadeSpeed;
	
	public Image overlayImage;
	
	private void FixedUpdate ()
	{
		SetAlpha ();
	}
	
	public void Activate () 
	{
		fadeDirection = 1;
		gameObject.SetActive (true);
	}
	
	public void Deactivate ()
	{
		// Reaching targetAlpha disables the component, so it must be enabled again for the fade
		// out to run.
		enabled = true;
		fadeDirection = -1;
	}

	private int fadeDirection = 1;

	void SetAlpha ()
	{
		Color color = overlayImage.color;
		// For example, a fadeSpeed of 2 at 0.02 seconds per step changes the alpha by 0.04 per
		// step.
		overlayImage.color = new Color(color.r, color.g, color.b, color.a + (fadeDirection * fadeSpeed * Time.fixedDeltaTime));
		if(overlayImage.color.a >= targetAlpha)
		{
			overlayImage.color = new Color(color.r, color.g, color.b, targetAlpha);
			enabled = false;
		}
		else if(overlayImage.color.a <= 0.0f)
		{
			gameObject.SetActive (false);
		}
	}
}
