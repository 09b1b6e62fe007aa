/*
 * Runs a loading screen that carries over between scenes. A scene's screen hides itself in Awake
 * and becomes the static instance, and later tells the previous screen to finish. Activate or
 * ActivateToMap chooses art by scene name or number, shows the screen and keeps it across loads.
 * StartLevelLoad then loads a level number, a scene name or the map scene, in that order.
 * LoadingDone fires the animator's "Deactivate" trigger, and Deactivate clears the Loading flag
 * and destroys the screen.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LoadingScreenArt {
	public GameObject imageObject;
	/// <summary>
	/// The scene number range is inclusive at both ends.
	/// </summary>
	public int minScene;
	public int maxScene;
	public string[] sceneNames;
}

public class LoadingScreen : MonoBehaviour {
	public Canvas canvas;
	public Animator animator;

	public string mapSceneName;

	#region Image Versions
	public LoadingScreenImage[] imageObjects;
	
	public Text text;
	#endregion

	public static LoadingScreen instance = null;

	string levelName;
	/// <summary>
	/// A value of -1 means no level number has been chosen; ActivateToMap sets -100 so that
	/// StartLevelLoad skips the number.
	/// </summary>
	int level = -1;

	LoadingScreen previousScreen;

	static bool loading;

	bool loadingStarted;
	public static bool LoadingActivated {
		get {
			// False while no screen exists.
			if (!instance) {
				return false;
			}

			return instance.loadingStarted;
		}
	}

	public static bool Loading {
		get {
			return loading;
		}
	}

	/// <summary>
	/// One-shot flag: the next SetArtBySceneNumber shows the explosion art and clears it.
	/// </summary>
	public static bool forceFinalBossExplosionArt;

	public LoadingScreenArt[] arts;
	public GameObject explosionArt;

	void Awake() {
		Time.timeScale = 1;
		
		if (instance) {
			previousScreen = instance;

			// The old screen is told to finish 0.05 s later, after this one has taken over as the
			// instance.
			Invoke("GetRidOfPreviousScreen", 0.05f);
		}

		instance = this;
		transform.position = Vector3.zero;

		canvas.gameObject.SetActive(true);
		// Stays hidden until Activate or ActivateToMap runs Initialize.
		gameObject.SetActive(false);
	}

	void GetRidOfPreviousScreen() {
		previousScreen.LoadingDone();
	}

	void SetArtBySceneName(string sceneName) {
		for (int j = 0; j < arts.Length; j++) {
			arts[j].imageObject.SetActive(false);
			for (int i = 0; i < arts[j].sceneNames.Length; i++) {
				if (sceneName == arts[j].sceneNames[i]) {
					// Every art whose list contains the name is shown, so more than one can show.
					arts[j].imageObject.SetActive(true);
					break;
				}
			}
		}
	}

	void SetArtBySceneNumber(int sceneNumber) {
		if (forceFinalBossExplosionArt) {
			for (int i = 0; i < arts.Length; i++) {
				arts[i].imageObject.SetActive(false);
			}

			explosionArt.SetActive(true);
			forceFinalBossExplosionArt = false;
			return;
		}

		for (int j = 0; j < arts.Length; j++) {
			arts[j].imageObject.SetActive(false);

			// Only the first entry whose range contains the number is shown; the loop stops there,
			// so later entries keep their current state.
			if (sceneNumber >= arts[j].minScene && sceneNumber <= arts[j].maxScene) {
				arts[j].imageObject.SetActive(true);
				break;
			}
		}
	}
	
	#region Older Loading Image Method
	void RandomizeLoadingImage() {
		if (imageObjects.Length < 1) {
			return;
		}
		
		// The upper bound is exclusive for ints, so any image can be chosen.
		int imageToUse = Random.Range(0, imageObjects.Length);
		LoadingScreenImage imageObject = imageObjects[imageToUse];
		imageObject.gameObject.SetActive(true);
		
		// The text moves under the chosen image's anchor and is centred on it.
		text.transform.parent = imageObject.textPositionObject;
		text.GetComponent<RectTransform>().localPosition = Vector3.zero;
	}
	#endregion

	public void Activate(int levelNumber) {
		// Once loading has started, later requests are ignored.
		if (loadingStarted) {
			return;
		}

		SetArtBySceneNumber(levelNumber);

		Initialize();
		
		level = levelNumber;
	}

	public void Activate(string sceneName) {
		if (loadingStarted) {
			return;
		}
		
		SetArtBySceneName(sceneName);
		
		Initialize();
		
		levelName = sceneName;
	}
	
	public void Initialize() {
		DontDestroyOnLoad(gameObject);
		
		gameObject.SetActive(true);
		loadingStarted = true;
	}

	public void ActivateToMap() {
		SetArtBySceneNumber(Application.loadedLevel);

		Initialize();
		
		level = -100;
	}
	
	public void Deactivate() {
		loading = false;
		
		Destroy(gameObject);
	}
	
	public void StartLevelLoad() {
		loading = true;
		SoundManager.ClearParentedSounds();
		
		// A level number wins, then a scene name, then the map scene.
		if (level >= 0) {
			Application.LoadLevel(level);
		
		} else if (levelName != null) {
			Application.LoadLevel(levelName);
			
		} else {
			Application.LoadLevel(mapSceneName);
		}
	}
	
	public void LoadingDone() {
		// The canvas renders through the camera of the newly loaded scene.
		canvas.worldCamera = Camera.main;
		
		animator.SetTrigger("Deactivate");
	}
}
