/*
 * Drives a detachable body piece. ResetPart puts it back on its parent with physics off and the
 * component disabled, and Activate flings it loose with a random impulse. A loose piece rolls in
 * its direction until its first collision, then fades out and deactivates; pieces kept on the
 * parent fade once their parent body part stops rolling.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour {
	public string collisionSound;

	public Transform parent;
	public Vector3 startLocalPosition;
	public Vector3 startLocalScale;
	public Quaternion startLocalRotation;

	public bool useColliders = true;
	public bool stayOnParent;
	public bool fadeInstantly;
	public bool disableInstantly;
	public bool Rotate {
		get { return rotate; }
	}
	bool rotate = true;

	static float rollSpeed = 400;
	static float fadeSpeed = 1;
	static float minForceX = 250,
				 maxForceX = 500,
				 minForceY,
				 maxForceY = 500;

	SpriteRenderer spriteRenderer;
	int direction;
	float startAlpha;

	BodyPart parentBodyPart;

	void Awake() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer)
			startAlpha = spriteRenderer.color.a;
		else if (renderer)
			startAlpha = renderer.material.color.a;
	}

	protected virtual void FixedUpdate() {

		if (stayOnParent) {
			HandleStayOnParent();
			return;
		}
		
		if (rotate) {
			transform.Rotate((Vector3.forward * direction) * rollSpeed * Time.fixedDeltaTime);
		}

		// Pieces without colliders can never collide to stop rolling, so they fade from the start,
		// as do instant-fade pieces.
		if (!rotate || fadeInstantly || !useColliders)
			HandleFading();
	}

	void HandleFading() {

		float alpha = 0;
		// At fadeSpeed 1 an opaque piece fades out in about one second, or about a tenth of a
		// second when fading instantly.
		float fadeAmount = fadeSpeed * Time.fixedDeltaTime;
		if (fadeInstantly)
			fadeAmount *= 10;

		if (spriteRenderer)
			alpha = spriteRenderer.color.a - fadeAmount;
		else if (renderer)
			alpha = renderer.material.color.a - fadeAmount;

		SetAlpha(alpha);

		if (alpha <= 0) {
			enabled = false;
			gameObject.SetActive(false);
		}
	}

	void HandleStayOnParent() {
		// Relies on parentBodyPart, which Activate assigns from the transform parent.
		if (!parentBodyPart.Rotate) {
			HandleFading();
			return;
		}
	}


	void OnCollisionEnter2D(Collision2D collision) {
		SoundManager.PlayParentedSound(collisionSound, gameObject);
		// Stopping the roll here is what lets FixedUpdate start fading a loose piece.
		rotate = false;
	}

	void SetAlpha(float alpha) {
		if (spriteRenderer)
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
		else if (renderer)
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);
	}

	public void SetDirection(int newDirection) {
		direction = newDirection;
	}

	public virtual void ResetPart() {
		gameObject.SetActive(true);
		transform.parent = parent;
		transform.localPosition = startLocalPosition;
		transform.localRotation = startLocalRotation;
		transform.localScale = startLocalScale;
		SetAlpha(startAlpha);
		collider2D.enabled = false;
		rigidbody2D.isKinematic = true;
		rotate = true;
		enabled = false;
	}
	public virtual void Activate() {
		if (disableInstantly) {
			gameObject.SetActive(false);
			return;
		}

		enabled = true;

		if (stayOnParent) {
			parentBodyPart = transform.parent.GetComponent<BodyPart>();
			return;
		}

		if (useColliders)
			collider2D.enabled = true;

		rigidbody2D.isKinematic = false;
		transform.parent = null;

		float forceX = Random.Range(minForceX, maxForceX) * direction;
		// minForceY defaults to zero, so a piece is pushed 250 to 500 sideways along its direction
		// and 0 to 500 upward.
		float forceY = Random.Range(minForceY, maxForceY);
		
		Helpers.AddImpulseForce(rigidbody2D, (forceX * Vector3.right + forceY * Vector3.up));

		// A Y rotation near 180 degrees is swapped for a negated X scale, mirroring the piece
		// without the turned axis.
		if (transform.eulerAngles.y > 170 && transform.eulerAngles.y < 190) {
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
	}
}
