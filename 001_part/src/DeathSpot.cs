/*
 * Places the death marker near the killer, activates it, and makes the main camera follow it with
 * no vertical offset. Spikes put it one unit from the ninja toward the spikes. Any other killer
 * makes it follow the killer, and a null killer leaves its position unchanged.
 */
using UnityEngine;

public class DeathSpot : MonoBehaviour {

	public FollowTarget followTarget;
	public ExitHole exitHole;

	public void Activate(Transform killer, Vector3 ninjaPosition)
	{
		exitHole.Reset();
		followTarget.target = null;
		if (killer != null)
		{
			if (killer.GetComponent<Spikes>())
			{
				var killerToNinja = ninjaPosition - killer.transform.position;
				// Only x and y are normalized. For example, a ninja at (3,4) and spikes at (0,0)
				// give (0.6,0.8), so the marker goes to (2.4,3.2).
				transform.position = ninjaPosition - new Vector3(killerToNinja.x, killerToNinja.y).normalized;
			}
			else
			{
				followTarget.target = killer;
				followTarget.enabled = true;
				transform.position = killer.position;
			}
		}
		transform.parent = null;
		// Detached from its parent first, so the position is in world space; z is then flattened
		// to 0.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
		gameObject.SetActive(true);
		var cameraFollow = Camera.main.GetComponent<CameraFollow>();
		cameraFollow.ChangeTarget(transform, true);
		cameraFollow.yOffset = 0f;
	}
}
