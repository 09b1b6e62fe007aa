/*
 * On its first collision, adds a DieByAlpha fader to this sprite, or to every child sprite if this
 * object has none, then removes itself so it acts only once.
 */
using UnityEngine;

public class BodyPartCollision : MonoBehaviour 
{
	public float fadeSpeed;

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(GetComponent<SpriteRenderer>())
		{
			DieByAlpha dieByAlpha = gameObject.AddComponent<DieByAlpha>();
			dieByAlpha.fadeSpeed = fadeSpeed;
		}
		else
		{
			foreach(SpriteRenderer child in GetComponentsInChildren<SpriteRenderer>())
			{
				DieByAlpha dieByAlpha = child.gameObject.AddComponent<DieByAlpha>();
				dieByAlpha.fadeSpeed = fadeSpeed;
			}
		}

		Destroy(this);
	}
}
