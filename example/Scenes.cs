using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from the game's own classes as its scene files would hold them
/// ("Map" is build index 0, "Level 1" 1, "Level 2" 2), plus the animation events the host fires.
/// </summary>
public static class Scenes
{
	public static readonly int FloorLayer = LayerMask.NameToLayer("Floor");
	public static readonly int PlayerLayer = LayerMask.NameToLayer("Player");
	public static readonly int EnemyLayer = LayerMask.NameToLayer("Enemy");
	public static readonly int UILayer = LayerMask.NameToLayer("UI");

	public static void Register()
	{
		Host.RegisterScene("Map", () => CreateMap(6));
		Host.RegisterScene("Level 1", () => CreateLevel(30, 12));
		Host.RegisterScene("Level 2", () => CreateLevel(45, 12, 28));
	}

	/// <summary>
	/// One frame, then the animation events the animators would have fired in it.
	/// </summary>
	public static void Frame()
	{
		Host.Frame();
		RunAnimationEvents();
	}

	/// <summary>
	/// The loading screen's animation events: StartLevelLoad once it is shown, Deactivate once
	/// LoadingDone has set its "Deactivate" trigger.
	/// </summary>
	public static void RunAnimationEvents()
	{
		foreach (LoadingScreen screen in UnityEngine.Object.FindObjectsOfType<LoadingScreen>())
		{
			if (screen.animator && screen.animator.IsTriggerSet("Deactivate"))
			{
				screen.animator.ResetTrigger("Deactivate");
				screen.Deactivate();
			}
			else if (screen == LoadingScreen.instance && LoadingScreen.LoadingActivated && !LoadingScreen.Loading)
			{
				screen.StartLevelLoad();
				return;
			}
		}
	}

	// ---- levels ----

	/// <summary>
	/// A floor from x -10 to exitX + 10 with its top at y 0, the hero at x 0, a checkpoint there,
	/// one patrolling-enemy spawner per spawnerX, the pool, the exit at exitX, the camera and the
	/// loading screen.
	/// </summary>
	public static void CreateLevel(float exitX, params float[] spawnerXs)
	{
		CreateSoundManager();
		CreateFloor(-10, exitX + 10);
		CreateHero(new Vector3(0, 0.5f, 0));
		CreateCheckpoint(new Vector3(0, 0.5f, 0));
		CreateCamera();
		Transform enemy = CreateEnemyPrefab(CreateSpiritPrefab()).transform;
		foreach (float x in spawnerXs)
			CreateSpawner(new Vector3(x, 0.5f, 0), enemy);
		CreatePool();
		CreateExit(new Vector3(exitX, 0, 0));
		CreateLoadingScreen();
	}

	/// <summary>
	/// The Fabric root (its "SFX Group" and "Music Group" first, as SoundManager looks them up in
	/// Awake), then the sound manager with the MuteManager that reapplies the saved mutes.
	/// </summary>
	public static SoundManager CreateSoundManager()
	{
		GameObject fabric = Obj("Fabric");
		fabric.AddComponent<FabricDestroyer>();
		fabric.AddComponent<Fabric.EventManager>();
		Obj("SFX Group", fabric.transform).AddComponent<Fabric.GroupComponent>();
		Obj("Music Group", fabric.transform).AddComponent<Fabric.GroupComponent>();
		GameObject go = Obj("Sound Manager");
		go.AddComponent<MuteManager>();
		return go.AddComponent<SoundManager>();
	}

	/// <summary>
	/// A solid box on the floor layer spanning fromX..toX, its top at topY, one unit thick.
	/// </summary>
	public static BoxCollider2D CreateFloor(float fromX, float toX, float topY = 0)
	{
		GameObject floor = Obj("Floor", null, new Vector3((fromX + toX) / 2, topY - 0.5f, 0), FloorLayer);
		return Box(floor, toX - fromX, 1, false);
	}

	/// <summary>
	/// The "Player": a 0.6 x 1 dynamic box with Mover and Ninja, a FloorDetector trigger at its feet
	/// and a model child.
	/// </summary>
	public static Ninja CreateHero(Vector3 position)
	{
		GameObject hero = Obj("Hero", null, position, PlayerLayer);
		hero.tag = "Player";
		hero.AddComponent<Rigidbody2D>().fixedAngle = true;
		Box(hero, 0.6f, 1, false);

		GameObject feet = Obj("Floor Detector", hero.transform, new Vector3(0, -0.5f, 0), PlayerLayer);
		Box(feet, 0.5f, 0.1f, true);
		FloorDetector floorDetector = feet.AddComponent<FloorDetector>();
		floorDetector.floorLayers = 1 << FloorLayer;

		Mover mover = hero.AddComponent<Mover>();
		mover.walkMaxSpeed = 5;
		mover.freeMoveAcceleration = 10;
		mover.freeMoveMaxSpeed = 0.5f;
		mover.floorDetector = floorDetector;
		mover.floorLayerMask = 1 << FloorLayer;

		Ninja ninja = hero.AddComponent<Ninja>();
		ninja.model = Obj("Model", hero.transform, Vector3.zero, PlayerLayer);
		return ninja;
	}

	/// <summary>
	/// The main camera following the hero: ScoreManager, InputManager (aims at the enemy and UI
	/// layers), the hit effect, Escape through InGameBackButton, and a PauseButton child with its
	/// InGameMenu, whose "Map Button" returns to the map.
	/// </summary>
	public static Camera CreateCamera()
	{
		GameObject go = Obj("Main Camera", null, new Vector3(0, 2, -10));
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		CameraFollow follow = go.AddComponent<CameraFollow>();
		follow.exitYMotion = Ticker(new Keyframe(0, 0), new Keyframe(1.5f, 3));
		follow.hitEffectMotion = Ticker(new Keyframe(0, 0), new Keyframe(0.1f, 0.3f), new Keyframe(0.25f, 0));
		go.AddComponent<ScoreManager>();
		go.AddComponent<HitEffectPositionOffsetter>();
		InputManager input = go.AddComponent<InputManager>();
		input.rayCastLayer = (1 << EnemyLayer) | (1 << UILayer);
		input.aimSwords = Obj("Aim Swords").AddComponent<AimSwords>();
		Obj("Cursor").AddComponent<InGameCursor>();

		GameObject menuObject = Obj("In-Game Menu", go.transform, new Vector3(0, 0, 10), UILayer);
		InGameMenu menu = menuObject.AddComponent<InGameMenu>();
		Obj("Map Button", menuObject.transform, Vector3.zero, UILayer).AddComponent<Button>().onClick.AddListener(menu.ReturnToMap);

		GameObject pauseObject = Obj("Pause Button", go.transform, new Vector3(8, 4, 10), UILayer);
		Box(pauseObject, 1, 1, true);
		PauseButton pause = pauseObject.AddComponent<PauseButton>();
		pause.inGameMenu = menu;

		InGameBackButton back = go.AddComponent<InGameBackButton>();
		back.pauseButton = pause;
		back.inGameMenu = menu;
		return camera;
	}

	/// <summary>
	/// The "Spirit" prefab that killed enemies release; it homes in on the hero.
	/// </summary>
	public static Spirit CreateSpiritPrefab()
	{
		return Host.Prefab("Spirit").AddComponent<Spirit>();
	}

	/// <summary>
	/// A PatrollingEnemy prefab (see CreateEnemy) with a "Spirit Pooler" child releasing 3 spirits
	/// when it has a spirit prefab.
	/// </summary>
	public static PatrollingEnemy CreateEnemyPrefab(Spirit spiritPrefab = null)
	{
		PatrollingEnemy enemy = CreateEnemy<PatrollingEnemy>(Host.Prefab("Patrolling Enemy"));
		if (spiritPrefab)
		{
			enemy.spiritPooler = Obj("Spirit Pooler", enemy.transform, Vector3.zero, EnemyLayer).AddComponent<Pooler>();
			enemy.spiritPooler.poolPrefab = spiritPrefab.transform;
			enemy.spiritCount = 3;
			enemy.hasChildPoolers = true;
		}
		return enemy;
	}

	/// <summary>
	/// Makes go an enemy on the enemy layer: a narrow 0.3 x 1 body (so the hero's dash gets close
	/// enough before the bodies touch), the "Hit Box" the cursor hits and the "Ninja Damage Box".
	/// </summary>
	public static T CreateEnemy<T>(GameObject go, bool triggerBody = false) where T : Enemy
	{
		go.layer = EnemyLayer;
		go.AddComponent<Rigidbody2D>().fixedAngle = true;
		Box(go, 0.3f, 1, triggerBody);
		Box(Obj("Hit Box", go.transform, Vector3.zero, EnemyLayer), 1.2f, 1.2f, true);
		Box(Obj("Ninja Damage Box", go.transform, Vector3.zero, EnemyLayer), 0.8f, 0.8f, true);
		return go.AddComponent<T>();
	}

	public static Spawner CreateSpawner(Vector3 position, Transform enemyPrefab)
	{
		Spawner spawner = Obj("Spawner", null, position).AddComponent<Spawner>();
		spawner.poolPrefab = enemyPrefab;
		return spawner;
	}

	/// <summary>
	/// The Pool, out of sight below the level; it fills its sub-pools from the scene's poolers in
	/// Awake.
	/// </summary>
	public static Pool CreatePool()
	{
		return Obj("Pool", null, new Vector3(0, -50, 0)).AddComponent<Pool>();
	}

	/// <summary>
	/// The "Exit"-tagged object with the Exit trigger child, 1 x 3 above position.
	/// </summary>
	public static Exit CreateExit(Vector3 position)
	{
		GameObject go = Obj("Exit", null, position);
		go.tag = "Exit";
		GameObject trigger = Obj("Exit Trigger", go.transform, new Vector3(0, 1.5f, 0));
		Box(trigger, 1, 3, true);
		return trigger.AddComponent<Exit>();
	}

	public static Checkpoint CreateCheckpoint(Vector3 position, bool startPoint = true)
	{
		GameObject go = Obj("Checkpoint", null, position);
		Box(go, 1, 2, true);
		Checkpoint checkpoint = go.AddComponent<Checkpoint>();
		checkpoint.startPoint = startPoint;
		return checkpoint;
	}

	/// <summary>
	/// The loading screen with its canvas and animator; it hides itself in Awake.
	/// </summary>
	public static LoadingScreen CreateLoadingScreen()
	{
		GameObject go = Obj("Loading Screen");
		LoadingScreen screen = go.AddComponent<LoadingScreen>();
		screen.canvas = Obj("Canvas", go.transform).AddComponent<Canvas>();
		screen.animator = go.AddComponent<Animator>();
		screen.mapSceneName = "Map";
		return screen;
	}

	// ---- map ----

	/// <summary>
	/// The map: a canvas whose "Map Scroller" holds the level buttons 4 units apart (sceneNames
	/// "Level 1".., each with a lock, 3 stars and a 3-dot path), the DesktopMapScroller, the
	/// LevelUnlocker, the progression blocker, the highlighter and the MapInitializer, a camera, a
	/// loading screen and the sound manager.
	/// </summary>
	public static MapInitializer CreateMap(int buttons)
	{
		CreateSoundManager();
		CreateLoadingScreen();
		GameObject cameraObject = Obj("Main Camera", null, new Vector3(0, 0, -10));
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();

		GameObject canvas = Rect("Canvas", null, Vector3.zero);
		canvas.AddComponent<Canvas>();
		RectTransform scroller = (RectTransform)Rect("Map Scroller", canvas.transform, Vector3.zero).transform;
		GameObject blocker = Rect("Raycast Blocker", canvas.transform, Vector3.zero);
		blocker.AddComponent<Image>();
		blocker.SetActive(false);
		GameObject inputBlocker = Rect("Input Blocker", canvas.transform, Vector3.zero);
		inputBlocker.SetActive(false);

		GameObject map = Obj("Map");
		// The scroller's Awake clears its target, so it comes before the MapInitializer's.
		DesktopMapScroller desktopScroller = map.AddComponent<DesktopMapScroller>();
		LevelUnlocker unlocker = map.AddComponent<LevelUnlocker>();
		MapInitializer initializer = map.AddComponent<MapInitializer>();
		initializer.levelButtons = new List<LevelButton>();
		initializer.progressionBlocker = map.AddComponent<MapProgressionBlocker>();
		initializer.levelUnlocker = unlocker;
		initializer.desktopMapScroller = desktopScroller;
		initializer.mapScroller = scroller;
		initializer.resolutionContentPositioningHack = scroller.gameObject.AddComponent<MapContentPositioningHackForResolutionChanging>();
		initializer.startMenuPositionHack = Rect("Start Menu", canvas.transform, new Vector3(-4, 0, 0)).AddComponent<MapStartMenuPositionHack>();

		unlocker.rayCastBlocker = blocker.GetComponent<Image>();
		unlocker.scrollMotion = Ticker(new Keyframe(0, 0), new Keyframe(1, 1));
		unlocker.cameraDelay = 0.3f;
		unlocker.unlockDelay = 1;
		unlocker.raycastBlockerLifeTime = 1.5f;
		unlocker.dotDelay = 0.1f;
		// Enabled by its own Activate, after cameraDelay.
		unlocker.enabled = false;

		desktopScroller.mapScoller = scroller;
		desktopScroller.inputBlocker = inputBlocker;
		desktopScroller.unlocker = unlocker;
		desktopScroller.lerpSpeed = 5;
		desktopScroller.joystickThreshold = 0.5f;
		desktopScroller.buttonActivationThreshold = 0.5f;
		desktopScroller.levelLimits = new[] { buttons };
		desktopScroller.lockTimes = new[] { 0.4f, 0.2f };
		// As in the game, the start menu's entry comes first: levelButtons[n] is level n's button.
		desktopScroller.menuHackButton = Rect("Menu Button", scroller, new Vector3(-4, 0, 0)).transform;
		desktopScroller.levelButtons = new Transform[buttons + 1];
		desktopScroller.levelButtons[0] = desktopScroller.menuHackButton;

		for (int i = 0; i < buttons; i++)
		{
			LevelButton button = CreateLevelButton(i + 1, scroller, new Vector3(4 * i, 0, 0));
			button.mapScroller = desktopScroller;
			initializer.levelButtons.Add(button);
			desktopScroller.levelButtons[i + 1] = button.transform;
		}

		MapTargetHighlighter highlighter = Obj("Target Highlighter").AddComponent<MapTargetHighlighter>();
		highlighter.mapScroller = desktopScroller;
		initializer.mapTargetHighlighter = highlighter;
		return initializer;
	}

	/// <summary>
	/// The button of level number "Level n", with its "Lock" (hidden), three stars and a path of
	/// three dots.
	/// </summary>
	public static LevelButton CreateLevelButton(int level, Transform parent, Vector3 localPosition)
	{
		GameObject go = Rect("Level Button " + level, parent, localPosition);
		LevelButton button = go.AddComponent<LevelButton>();
		button.sceneName = "Level " + level;
		button.lockObject = Rect("Lock", go.transform, Vector3.zero);
		button.lockObject.SetActive(false);
		button.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			button.stars[i] = Rect("Star " + (i + 1), go.transform, new Vector3(i - 1, 1, 0));
		button.path = Rect("Path", go.transform, new Vector3(-2, 0, 0)).AddComponent<LevelPath>();
		for (int i = 0; i < 3; i++)
			Rect("Dot " + (i + 1), button.path.transform, new Vector3(i * 0.5f - 0.5f, 0, 0));
		return button;
	}

	// ---- helpers ----

	public static GameObject Obj(string name, Transform parent = null, Vector3 localPosition = default(Vector3), int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (parent)
			go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A UI-layer object with a RectTransform.</summary>
	public static GameObject Rect(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent, localPosition, UILayer);
		go.AddComponent<RectTransform>();
		return go;
	}

	public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A non-looping motion through the keys.</summary>
	public static CurveTicker Ticker(params Keyframe[] keys)
	{
		return new CurveTicker { curve = new AnimationCurve(keys), looping = false };
	}
}
