using UnityEngine;

/// <summary>
/// Kill hit effect on the main camera: jolts the view a part of the way toward the killed enemy, and
/// CameraFollow's hit effect then holds it there before following again.
/// </summary>
public class HitEffectPositionOffsetter : MonoBehaviour 
{
	public float offsetAmount = 0.25f;
	public float maxOffset = 1;
	
	public void Activate(Transform target)
	{
		Vector3 toTarget = target.position - transform.position;
		toTarget.z = 0;
		transform.position += Vector3.ClampMagnitude(toTarget * offsetAmount, maxOffset);
		
		// The hit effect was started just before at the old position; starting it again keeps the
		// jolted one.
		CameraFollow follow = GetComponent<CameraFollow>();
		if(follow)
		   follow.ApplyHitEffect();
	}
}
