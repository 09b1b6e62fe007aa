using UnityEngine;

/// <summary>
/// The hole at the death spot: it grows from nothing to its start scale, and Reset closes it so it
/// opens again at the next death.
/// </summary>
public class ExitHole : MonoBehaviour
{
	public float openSpeed = 5;

	Vector3 openScale;
	bool scaleKnown;

	void Awake()
	{
		RememberOpenScale();
	}

	void Update()
	{
		transform.localScale = Vector3.Lerp(transform.localScale, openScale, openSpeed * Time.deltaTime);
	}

	/// <summary>
	/// May run before Awake, as the death spot is still inactive when it calls this.
	/// </summary>
	public void Reset()
	{
		RememberOpenScale();
		transform.localScale = Vector3.zero;
	}

	void RememberOpenScale()
	{
		if (scaleKnown)
			return;
		openScale = transform.localScale;
		scaleKnown = true;
	}
}
