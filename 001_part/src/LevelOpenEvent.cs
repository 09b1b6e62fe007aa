/*
 * Forwards a scene name to the current loading screen, which starts loading that scene.
 */
using UnityEngine;

public class LevelOpenEvent : MonoBehaviour {
	public void LoadLevel(string sceneName) {
		LoadingScreen.instance.Activate(sceneName);
	}
}
