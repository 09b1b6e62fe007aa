using UnityEngine;

/// <summary>
/// Sword-aim marker: shown on the enemy the hero attacks and kept on it for lifeTime seconds, or
/// until the enemy is gone.
/// </summary>
public class AimSwords : MonoBehaviour
{
	public Animator animator;
	public float lifeTime = 0.5f;

	Transform target;

	public void Activate(Transform target)
	{
		this.target = target;
		FollowTarget();
		if (animator)
			animator.SetBool("Visible", true);

		CancelInvoke("Deactivate");
		Invoke("Deactivate", lifeTime);
	}

	void LateUpdate()
	{
		if (!target)
			return;

		if (!target.gameObject.activeInHierarchy)
		{
			Deactivate();
			return;
		}
		FollowTarget();
	}

	void FollowTarget()
	{
		transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}

	void Deactivate()
	{
		CancelInvoke("Deactivate");
		target = null;
		if (animator)
			animator.SetBool("Visible", false);
	}
}
