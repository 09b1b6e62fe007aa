using UnityEngine;

public class DieByAlpha : MonoBehaviour {
	public float fadeSpeed;
	public float startDelay;

	SpriteRenderer spriteRenderer;

	bool fading;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();

		Invoke("StartFading", startDelay);
	}
	
	void FixedUpdate () {
		if (!fading) {
			return;
		}

		// Alpha falls by fadeSpeed per second after startDelay; once alpha reaches zero fading
		// stops and the object is destroyed.
		float newAlpha = spriteRenderer.color.a - fadeSpeed * Time.fixedDeltaTime;
		if (newAlpha <= 0) {
			fading = false;
			enabled = false;
			Destroy(gameObject);
		}

		// The last step still writes the non-positive alpha, which leaves the sprite fully
		// transparent.
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, newAlpha);
	}

	void StartFading() {
		fading = true;
	}
}
