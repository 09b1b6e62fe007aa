/*
 * Exposes per-platform inspector flags for Android and iOS.
 */
using UnityEngine;

public class DestroyOnPlatform : MonoBehaviour {
	public bool destroyOnAndroid;
	public bool destroyOnIos;

	void Start() {
	}
}
