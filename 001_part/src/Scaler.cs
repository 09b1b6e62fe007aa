using UnityEngine;

/// <summary>
/// Scales the object by a curve (a looping pulse, for example) from its scale when first enabled.
/// ScalingIntroWithScalerActivation keeps it disabled until its intro is over.
/// </summary>
public class Scaler : MonoBehaviour 
{
	public CurveTicker motion;
	
	private Vector3 startScale;
	
	// Start runs on first enable, so the scale is read after the intro has restored it.
	void Start()
	{
		startScale = transform.localScale;
	}
	
	void FixedUpdate()
	{
		transform.localScale = startScale * motion.Value;
		motion.Tick();
	}
}
