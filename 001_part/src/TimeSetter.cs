/*
 * Sets the global time scale to the configured value when the object starts.
 */
using UnityEngine;

public class TimeSetter : MonoBehaviour {
	public float timeScale;

	void Start() {
		Time.timeScale = timeScale;
	}
}
