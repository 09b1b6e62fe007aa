using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Runs in Start, not Awake, so the object persists only after its first frame.
		DontDestroyOnLoad(gameObject);
	}
}
