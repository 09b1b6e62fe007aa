/*
 * Each physics step, sends climbers along the high path and enables the moving-platform trigger
 * while the height marker is above the low marker; otherwise it uses the normal path.
 */
using UnityEngine;

public class ClimberPathChangerWithMovingPlatform : MonoBehaviour
{
	public Transform heightObject;
	public Transform lowObject;
	public ClimberCrossRoad crossRoad;
	public ClimberPath normalPath;
	public ClimberPath heightPath;
	public ClimberMovingPlatformTrigger movingPlatformTrigger;
	void FixedUpdate () {
		bool goHeight = heightObject.transform.position.y > lowObject.position.y;
		if (goHeight)
			crossRoad.primaryPath = heightPath;
		else
			crossRoad.primaryPath = normalPath;
		movingPlatformTrigger.collider2D.enabled = goHeight;
	}
}
