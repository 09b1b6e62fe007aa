/*
 * Tests in-level menus and scene changes: pausing and resuming, the loading screen's art, the
 * aspect ratio forcer, Escape after reaching the exit, and Escape with a Reset object. Press holds
 * a key for one frame and releases it on the next, and other test classes use it too.
 * RunUntilLoaded steps frames until the named scene is loaded and no LoadingScreen is left. It
 * then asserts both of these and that the loading flag is off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : GameTest
{
	internal static void Press(KeyCode key)
	{
		Host.SetKey(key, true);
		Scenes.Frame();
		// Releasing on a frame of its own lets a following Press count as a new key-down.
		Host.SetKey(key, false);
		Scenes.Frame();
	}

	static void RunUntilLoaded(string scene)
	{
		// The cap of 100 frames stops a load that never ends from hanging the test, and the
		// asserts after the loop then fail it.
		for (int i = 0; i < 100 && (Application.loadedLevelName != scene || Object.FindObjectsOfType<LoadingScreen>().Length > 0); i++)
			Scenes.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Empty(Object.FindObjectsOfType<LoadingScreen>());
		Assert.False(LoadingScreen.Loading);
	}

	[Fact]
	public void ThePauseButtonPausesEscapeResumesAndTheMenuReturnsToTheMap()
	{
		Application.LoadLevel("Level 1");
		Run(0.5f);
		InGameMenu menu = Object.FindObjectOfType<InGameBackButton>().inGameMenu;
		PauseButton pause = Object.FindObjectOfType<PauseButton>();

		// The click stops time and swaps the pause button for the menu. Escape reverses both, and
		// a second Escape pauses again.
		ClickAt(pause.transform.position);
		Assert.Equal(0, Time.timeScale);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(pause.gameObject.activeSelf);

		Press(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(pause.gameObject.activeSelf);

		Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		// The menu's first Button goes back to the map, and time runs again once that load ends.
		menu.GetComponentInChildren<Button>().OnPointerClick(null);
		RunUntilLoaded("Map");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheLoadingScreenShowsTheArtOfTheSceneByNameOrNumber()
	{
		Application.LoadLevel("Level 1");
		GameObject[] art = Arts();
		// Loading "Level 2" by name turns on the second art straight away, before the load has
		// finished.
		new GameObject("Opener").AddComponent<LevelOpenEvent>().LoadLevel("Level 2");
		Assert.False(art[0].activeSelf);
		Assert.True(art[1].activeSelf);
		RunUntilLoaded("Level 2");

		art = Arts();
		// Activating by scene number 1 shows the first art and loads Level 1.
		LoadingScreen.instance.Activate(1);
		Assert.True(art[0].activeSelf);
		Assert.False(art[1].activeSelf);
		RunUntilLoaded("Level 1");
	}

	/// <summary>Hidden art for scene 1 / "Level 1" and for scenes 2-5 / "Level 2" on the scene's loading screen.</summary>
	static GameObject[] Arts()
	{
		LoadingScreen screen = LoadingScreen.instance;
		// A new array is set on each call, because every loaded level has its own loading screen
		// instance.
		screen.arts = new LoadingScreenArt[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject image = Scenes.Obj("Art " + i, screen.transform);
			image.SetActive(false);
			screen.arts[i] = new LoadingScreenArt { imageObject = image, minScene = i + 1, maxScene = i * 4 + 1, sceneNames = new[] { "Level " + (i + 1) } };
		}
		return screen.arts.Select(a => a.imageObject).ToArray();
	}

	[Fact]
	public void TheAspectRatioForcerPillarBoxesAWideScreenAfterALoad()
	{
		// The forcer is created before the level loads, and the asserts read the loaded level's
		// camera.
		AspectRatioForcer forcer = new GameObject("Aspect Ratio Forcer").AddComponent<AspectRatioForcer>();
		forcer.width = 16;
		forcer.height = 9;
		Scenes.Frame();
		// A 2400-wide screen gets a view 0.8 wide starting at 0.1. 0.8 × 2400 = 1920, which is
		// 16:9 for a height of 1080.
		Screen.width = 2400;
		Application.LoadLevel("Level 1");
		Rect rect = Camera.main.rect;
		Assert.Equal(0.1f, rect.x, 4);
		Assert.Equal(0.8f, rect.width, 4);
		Assert.Equal(0, rect.y);
		Assert.Equal(1, rect.height);

		// At 1728 wide the ratio is 1.6 for that height, below 16:9, and the camera keeps the full
		// rect.
		Screen.width = 1728;
		Application.LoadLevel("Level 2");
		Assert.Equal(new Rect(0, 0, 1, 1), Camera.main.rect);
	}

	[Fact]
	public void AfterTheExitEscapeWaitsForTheExitAnimationThenReturnsToTheMap()
	{
		Application.LoadLevel("Level 1");
		Run(0.5f);
		// The hero is put just above the exit.
		Object.FindObjectOfType<Ninja>().transform.position = Object.FindObjectOfType<Exit>().transform.position + Vector3.up;
		Run(1);
		// Escape while the exit plays out neither pauses nor opens the menu, and a second later
		// the level is still loaded. After 2.5 s more, Escape returns to the map.
		Press(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Object.FindObjectOfType<InGameBackButton>().inGameMenu.gameObject.activeSelf);
		Run(1);
		Assert.Equal("Level 1", Application.loadedLevelName);

		Run(2.5f);
		Press(KeyCode.Escape);
		RunUntilLoaded("Map");
	}

	[Fact]
	public void EscapeWithResetReloadsTheLevelAndAKeptObjectLivesWhileItHasAPlayingSoundChild()
	{
		Application.LoadLevel("Level 2");
		// Kept lives across loads and dies once it has no children. Its child Sound destroys
		// itself when its audio is not playing.
		GameObject kept = new GameObject("Kept"), sound = new GameObject("Sound");
		kept.AddComponent<DontDestroyOnLoad>();
		kept.AddComponent<DieIfNoChildren>();
		sound.transform.parent = kept.transform;
		sound.AddComponent<AudioSource>().clip = new AudioClip();
		sound.AddComponent<DestroyWhenNotPlaying>();
		new GameObject("Reset").AddComponent<Reset>();
		Scenes.Frame();
		Ninja hero = Object.FindObjectOfType<Ninja>();

		// With a Reset object present, Escape reloads the level: the old hero is gone while Kept
		// and its playing sound remain.
		Press(KeyCode.Escape);
		Assert.Equal("Level 2", Application.loadedLevelName);
		// A destroyed Unity object converts to false, so this checks that the hero was destroyed.
		Assert.False(hero);
		Assert.True(kept && sound);
		// Stopping the sound destroys it, which leaves Kept with no children, so it goes too.
		sound.audio.Stop();
		Run(0.1f);
		Assert.False(sound || kept);

		new GameObject("Reset").AddComponent<Reset>();
		Scenes.Frame();
		// With Reset present, the Menu key loads the map.
		Press(KeyCode.Menu);
		Assert.Equal("Map", Application.loadedLevelName);
	}
}
