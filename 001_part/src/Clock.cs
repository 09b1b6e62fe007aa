/*
 * Shows the current level time in a corner clock when the player has switched the clock on. The
 * on/off setting is static and saved to PlayerPrefs, so ToggleClock needs no instance. Each level
 * load finds the ScoreManager on the main camera again, and its presence also gates visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour {
	static bool clockOn;
	static string dataKey = "Clock On";

	public static void ToggleClock() {
		clockOn = !clockOn;
		PlayerPrefs.SetInt(dataKey, clockOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	public Canvas canvas;
	public Text clockText;
	public Animator animator;

	ScoreManager scoreManager;

	public Transform clockParent;
	public float ortographicReferenceSize; // the orthographic Size that has been used in the editor to model clck parent local scale
	Vector3 clockParentStartScale;

	void Start() {
		DontDestroyOnLoad(gameObject);
		if (PlayerPrefs.HasKey(dataKey))
			clockOn = PlayerPrefs.GetInt(dataKey) == 1;

		clockParentStartScale = clockParent.localScale;
	}

	void Update() {
		bool active = scoreManager && clockOn;
		animator.SetBool("Visible", active);

		if (!active)
			return;

		HandleClockParentPosition();
		HandleClockParentScale();

		clockText.text = Helpers.TimeToStringForClock(scoreManager.CurrentTime);
	}

	void OnLevelWasLoaded() {
		scoreManager = Camera.main.GetComponent<ScoreManager>();
		canvas.worldCamera = Camera.main;
		clockText.text = string.Empty;
		HandleClockParentPosition();
		HandleClockParentScale();
	}

	void HandleClockParentPosition() {
		// Anchors the clock at the top-right viewport corner, then pushes it two units along the
		// camera's forward axis.
		clockParent.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane));
		clockParent.position += Camera.main.transform.forward * 2;
	}

	void HandleClockParentScale() {
		// Keeps on-screen size constant: a start scale of 1 modelled at size 5 becomes 2 when the
		// camera size is 10.
		clockParent.transform.localScale = clockParentStartScale * Camera.main.orthographicSize / ortographicReferenceSize;
	}
}
