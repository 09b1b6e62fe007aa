/*
 * Base for analytics back ends: Start initializes the subclass first, then publishes it as the
 * shared instance that persists across scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AnalyticsGateway : MonoBehaviour {
	public static AnalyticsGateway instance;

	void Start() {
		Initialize();

		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	public abstract void Initialize();
	public abstract void PostEvent(string name, Dictionary<string, object> parameters);
}
