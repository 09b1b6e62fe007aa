/*
 * Debug panel opened by a key or by enough simultaneous touches; it lets a tester set the highest
 * passed level or wipe saved data.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeveloperMenu : MonoBehaviour {
	public Canvas canvas;
	public Slider slider;
	public Text text;

	public KeyCode activationKey = KeyCode.M;
	public int touchesToActivate = 5;

	bool dirty;

	void Update() {
		if (canvas.gameObject.activeSelf)
			return;
		
		if (Input.touchCount >= touchesToActivate || Input.GetKeyDown(activationKey)) {
			canvas.gameObject.SetActive(true);
		}
	}

	public void SetHighestLevel() {
		DataManager.SetHighestLevel((int)slider.value);
		dirty = true;
	}

	public void ClearPlayerPrefs() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		dirty = true;
	}

	public void RefreshTextValue() {
		text.text = "Set highest passed level:\n" + slider.value;
	}

	public void CloseMenu() {
		canvas.gameObject.SetActive(false);

		// Any change made while the panel was open reloads the map on close, so the map shows the
		// new data.
		if (dirty)
			LoadingScreen.instance.ActivateToMap();
	}
}
