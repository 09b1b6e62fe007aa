/*
 * Pillarboxes the main camera after each level load when the screen is wider than width:height.
 */
using UnityEngine;

public class AspectRatioForcer : MonoBehaviour {
	public int width;
	public int height;

	float maxRatio;

	void Start() {
		maxRatio = ResolutionManager.GetRoundedRatio(width, height);
		DontDestroyOnLoad (gameObject);
	}

	void OnLevelWasLoaded() {
		if (ResolutionManager.GetRoundedRatio(Screen.width, Screen.height) > maxRatio) {
			float expectedScreenWidth = (float)width / height * Screen.height;
			float diff = expectedScreenWidth / Screen.width;
			// For 4:3 on 1920x1080, the expected width is 1440, diff is 0.75 and offset is 0.125,
			// so the viewport spans 0.125 to 0.875.
			float offset = (1 - diff) * 0.5f;
			Camera.main.rect = new Rect(offset, 0, 1 - offset * 2, 1);
		}
	}
}
