/*
 * Measures frame time in real time, so Time.timeScale does not affect it; reading RealDeltaTime
 * creates a persistent timer object if none exists.
 */
using UnityEngine;

public class DeltaTimer : MonoBehaviour {
	float previousTime;
	float deltaTime;
	public static float RealDeltaTime {
		get {return Instance.deltaTime;}
	}

	static DeltaTimer instance;
	static DeltaTimer Instance {
		get {
			if (!instance) {
				GameObject newObj = new GameObject();
				instance = newObj.AddComponent<DeltaTimer>();
				newObj.name = "Delta Timer";
			}
			return instance;
		}
	}

	void Awake() {
		DontDestroyOnLoad(gameObject);
		instance = this;
		previousTime = Time.realtimeSinceStartup;
	}

	void Update() {
		// Stays zero until the first Update after creation.
		deltaTime = Time.realtimeSinceStartup - previousTime;
		previousTime = Time.realtimeSinceStartup;
	}
}
