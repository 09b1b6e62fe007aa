/*
 * Holds one global karma total, starting at 100. The first access creates a hidden manager object
 * that persists across scene loads.
 */
using UnityEngine;

public class KarmaManager : MonoBehaviour {
	static KarmaManager instance;

	int karma = 100;

	static KarmaManager manager {
		get {
			// Unity's bool test also treats a destroyed instance as missing, so a fresh manager is
			// created.
			if (instance) {
				return instance;
			}

			GameObject gameObject = new GameObject();
			instance = gameObject.AddComponent<KarmaManager>();
			gameObject.name = "Karma Manager";
			DontDestroyOnLoad(gameObject);

			return instance;
		}
	}

	public static void AddKarma(int amount) {
		manager.karma += amount;
	}

	public static int Karma {
		get {
			return manager.karma;
		}
	}
}
