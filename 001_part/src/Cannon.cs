/*
 * Fires pooled projectiles from a muzzle point on a repeating timer, pushing each along the
 * muzzle's right axis and playing a sound.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
	public string fireSound;
	public Pooler pooler;
	public Transform projectilePrefab;
	public Transform firePosition;
	public float startDelay;
	public float shootInterval;
	public float shootForce;
	Timer fireCoolDown;
	
	void Start () {
		fireCoolDown = new Timer(shootInterval,true);
		// Seeds the timer's current time with startDelay before the first tick.
		fireCoolDown.CurrentTime = startDelay;
	}
	
	void FixedUpdate () {
		if (fireCoolDown.FixedTick())
		{
			Poolable projectile = pooler.SpawnFromPool();
			projectile.transform.position = firePosition.position;
			projectile.transform.rotation = firePosition.rotation;
			Helpers.AddImpulseForce(projectile.rigidbody2D,projectile.transform.right * shootForce);
			SoundManager.PlayParentedSound(fireSound,gameObject);
		}
	}
}
