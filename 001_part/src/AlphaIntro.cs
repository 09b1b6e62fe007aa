/*
 * Builds a Timer from activationDelay in Start, then destroys only this component, not its
 * GameObject, once FixedTick returns true.
 */
using UnityEngine;

public class AlphaIntro : MonoBehaviour 
{
	SpriteRenderer spriteRenderer;
	public float fadeSpeed;
	Color startColor;
	public float activationDelay;
	Timer activationCooldown;

	void Awake()
	{
	}

	void Start()
	{
		activationCooldown = new Timer(activationDelay, false);
	}

	void FixedUpdate ()
	{
		if (activationCooldown.FixedTick())
			Destroy(this);
	}
}
