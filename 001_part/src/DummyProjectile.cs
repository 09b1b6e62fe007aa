/*
 * A FlowerProjectile that launches and times itself out in Start instead of waiting for a pool
 * WakeUp, and is destroyed rather than pooled.
 */
using UnityEngine;

public class DummyProjectile : FlowerProjectile
{
    void Start()
    {
        Helpers.AddImpulseForce(rigidbody2D, transform.right * launchForce);
        Invoke("Disappear", lifeTime);
        ToggleMainComponents(true);
        particles.enableEmission = true;
    }

    public override void ResetForPool()
    {
        Destroy(gameObject);
    }
}
