/*
 * Tests gamepad input: Rewired player 0 and the host's gamepad axes switch the game into gamepad
 * mode, aim the cursor and crosshairs, drive the map menus and pause, and the gamepad choice is
 * saved in prefs. Most tests build only the components they need on new GameObjects and wire their
 * fields by hand before running frames. Buttons are pressed for one frame and released, so each
 * press counts once.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamepadTests : GameTest
{
	/// <summary>
	/// Rewired player 0, whose axes and buttons the tests set directly.
	/// </summary>
	static Player Pad
	{
		get { return ReInput.players.GetPlayer(0); }
	}

	[Fact]
	public void TheRightStickAimsTheCursorAtAnEnemyAndTheRightTriggerAttacksIt()
	{
		Enemy enemy = AttackTests.Arena(1, 4)[0];
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// A short push on the host's gamepad axis is enough to switch into gamepad mode.
		Host.SetAxis("Gamepad Horizontal", 1);
		Run(0.1f);
		Host.SetAxis("Gamepad Horizontal", 0);
		Assert.True(GamepadInputManager.GamepadOn);

		// Steers for up to 100 frames until within 0.3 units; clamping keeps the stick in range,
		// so an offset of (0.5, -2) gives (0.5, -1).
		for (int i = 0; i < 100 && Vector2.Distance(InGameCursor.CursorPosition, enemy.transform.position) > 0.3f; i++)
		{
			Vector2 toEnemy = (Vector2)enemy.transform.position - InGameCursor.CursorPosition;
			Pad.SetAxis("Right Stick Horizontal", Mathf.Clamp(toEnemy.x, -1, 1));
			Pad.SetAxis("Right Stick Vertical", Mathf.Clamp(toEnemy.y, -1, 1));
			Scenes.Frame();
		}
		Pad.SetAxis("Right Stick Horizontal", 0);
		Pad.SetAxis("Right Stick Vertical", 0);
		Pad.SetButton("Right Trigger", true);
		Scenes.Frame();
		Pad.SetButton("Right Trigger", false);

		// The target is set on the press frame; the following second lets the attack kill it.
		Assert.Equal(enemy.transform, hero.AttackTarget);
		Run(1);
		Assert.True(enemy.Dead);
		ReloadPrefs();
		// After a reload the saved setting still says gamepad.
		Assert.True(GamepadInputManager.GetGamepadOnSetting());
	}

	[Fact]
	public void TheGamepadAxesSwitchToTheGamepadAndTheAKeyBackToTheMouse()
	{
		// A bare camera at z -10, a cursor and the icon animator are all this test needs.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject cursor = new GameObject("Cursor");
		cursor.AddComponent<InGameCursor>();
		ControllerIcons icons = new GameObject("Controller Icons").AddComponent<ControllerIcons>();
		icons.animator = icons.gameObject.AddComponent<Animator>();
		// The mouse rests at world (3, 2); the cursor returns there when the mouse takes over
		// again.
		Host.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(3, 2, 0)));
		Run(0.1f);

		Host.SetAxis("Gamepad Vertical", -1);
		Scenes.Frame();
		Host.SetAxis("Gamepad Vertical", 0);
		// The icons switch on the frame after the release.
		Scenes.Frame();
		Assert.True(icons.animator.IsTriggerSet("Gamepad"));
		// The stick's offset outlives scenes, so the cursor goes the way it has room.
		float before = cursor.transform.position.x, way = before > 0 ? -1 : 1;
		Pad.SetAxis("Right Stick Horizontal", way);
		Run(0.2f);
		// Over 10 frames the cursor moves 2.5 to 3.1 units; multiplying by way makes either
		// direction positive.
		Assert.InRange((cursor.transform.position.x - before) * way, 2.5f, 3.1f);

		// The A key alone hands control back to the mouse and clears the saved setting.
		Host.SetKey(KeyCode.A, true);
		Run(0.1f);
		Assert.False(GamepadInputManager.GamepadOn);
		Assert.True(icons.animator.IsTriggerSet("Mouse"));
		Assert.True(Vector2.Distance(new Vector2(3, 2), cursor.transform.position) < 0.01f);
		ReloadPrefs();
		Assert.False(GamepadInputManager.GetGamepadOnSetting());
	}

	/// <summary>
	/// Run with both creation orders, so either menu may update first.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnTheMapTheStickMovesDownTheMenuAndRightOffItsEdgeBackToTheMap(bool settingsMenuMadeFirst)
	{
		// Saved before the map loads, so the map starts in menu mode.
		PlayerPrefs.SetInt("GamepadOn", 1);
		Application.LoadLevel("Map");
		DesktopMapScroller scroller = Object.FindObjectOfType<DesktopMapScroller>();
		// The settings menu, an overlay whose Back button closes it; Unity may update either menu first.
		GamepadMenuWithUpAndDown settings = null;
		// Assigns the captured local, so the start menu's listener below sees the same settings
		// menu.
		void MakeSettingsMenu()
		{
			settings = new GameObject("Settings Menu").AddComponent<GamepadMenuWithUpAndDown>();
			settings.buttons = new[] { new GameObject("Back").AddComponent<Button>() };
			settings.buttons[0].onClick.AddListener(settings.Close);
		}
		if (settingsMenuMadeFirst)
			MakeSettingsMenu();
		GamepadMenu menu = new GameObject("Start Menu Buttons").AddComponent<GamepadMenu>();
		if (!settingsMenuMadeFirst)
			MakeSettingsMenu();
		menu.buttons = Enumerable.Range(0, 3).Select(i => new GameObject("Menu Button " + i).AddComponent<Button>()).ToArray();
		for (int i = 0; i < 3; i++)
			menu.buttons[i].transform.position = new Vector3(-4, 1 - i, 0);
		// The first button opens the settings menu, whose Back button closes it.
		menu.buttons[0].onClick.AddListener(settings.Open);
		menu.mapScroller = scroller;
		scroller.gamepadMenuNavigator = menu.gameObject.AddComponent<GamepadMenuNavigator>();
		scroller.gamepadMenuNavigator.menu = menu;
		Run(0.1f);
		Assert.True(scroller.MenuModeOn);

		// Each trigger press acts in one menu: open, Back, open again, Back.
		foreach (bool open in new[] { true, false, true, false })
		{
			Pad.SetButton("Right Trigger", true);
			Scenes.Frame();
			Pad.SetButton("Right Trigger", false);
			Scenes.Frame();
			Assert.Equal(open, settings.enabled);
		}

		// Stick down moves the active button from the first to the second.
		Host.SetAxis("Vertical", -1);
		Run(0.1f);
		Host.SetAxis("Vertical", 0);
		Assert.Equal(menu.buttons[1], menu.activeButton);

		// Pushing right leaves menu mode and picks one of the map's level buttons to move to.
		Host.SetAxis("HorizontalJoystick", 1);
		Run(0.1f);
		Assert.False(scroller.MenuModeOn);
		Assert.Contains(scroller.ButtonToMoveTo, scroller.levelButtons);
	}

	/// <summary>A trigger box on a child of the hero.</summary>
	static BoxCollider2D Area(Ninja hero, float width, float height)
	{
		return Scenes.Box(Scenes.Obj("Gamepad Area", hero.transform), width, height, true);
	}

	[Fact]
	public void TheGamepadAreasTargetTheClosestEnemyAndTheRotatorTurnsWithTheStick()
	{
		// Kinematic so the enemies hold their positions while the areas test them.
		Enemy[] enemies = AttackTests.Arena(1, 7, -5, 3);
		foreach (Enemy enemy in enemies)
			enemy.rigidbody2D.isKinematic = true;
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// Two 30 by 10 trigger areas, one for each targeter, each with its own selector.
		GameObject fixedArea = Area(hero, 30, 10).gameObject, freeArea = Area(hero, 30, 10).gameObject;
		fixedArea.AddComponent<GamepadEnemySelector>();
		GamepadEnemyTargeter targeter = fixedArea.AddComponent<GamepadEnemyTargeter>();
		targeter.crosshair = new GameObject("Crosshair").AddComponent<Animator>();
		targeter.cursor = new GameObject("Aim").transform;
		freeArea.AddComponent<GamepadEnemySelector>();
		GamepadFreeMovingEnemyTargeter free = freeArea.AddComponent<GamepadFreeMovingEnemyTargeter>();
		free.crosshairAnimator = new GameObject("Free Crosshair").AddComponent<Animator>();
		free.cursor = new GameObject("Free Aim").transform;
		// A 10 by 2 area centred 5 units to one side, which the rotator turns with the stick.
		BoxCollider2D aim = Area(hero, 10, 2);
		aim.center = new Vector2(5, 0);
		GamepadTriggerAreaRotator rotator = aim.gameObject.AddComponent<GamepadTriggerAreaRotator>();
		GamepadInputManager.SetGamepadOnSetting(true);

		// Stick right, left, then within the dead zone with the closest enemy gone.
		float[] sticks = { 1, -1, 0.1f };
		// Right: enemy 2 in aim and closest. Left: enemy 1 in aim, enemy 2 still closest. Dead
		// zone without enemy 2: enemy 1 for both.
		int[] inAim = { 2, 1, 1 }, closest = { 2, 2, 1 };
		for (int i = 0; i < 3; i++)
		{
			// Enemy 2 is active only in the first two rounds.
			enemies[2].gameObject.SetActive(i < 2);
			Pad.SetAxis("Right Stick Horizontal", sticks[i]);
			Run(0.5f);
			Vector3 at = enemies[closest[i]].transform.position;
			Assert.Equal(enemies[inAim[i]], rotator.GetClosestEnemy());
			// The fixed crosshair must come within 0.1 units; the free one sits exactly on the
			// enemy.
			Assert.True(Vector3.Distance(targeter.crosshair.transform.position, at) < 0.1f && free.crosshairAnimator.transform.position == at);
			Assert.True(targeter.crosshair.GetBool("Visible") && free.crosshairAnimator.GetBool("Visible"));
		}
		// With no enemies left both crosshairs hide and the rotator finds nothing.
		foreach (Enemy enemy in enemies)
			enemy.gameObject.SetActive(false);
		Run(0.1f);
		Assert.False(targeter.crosshair.GetBool("Visible") || free.crosshairAnimator.GetBool("Visible"));
		Assert.Null(rotator.GetClosestEnemy());
	}

	[Fact]
	public void WithAGamepadStartPausesAndResumesAndThePausedCursorHides()
	{
		PlayerPrefs.SetInt("GamepadOn", 1);
		Application.LoadLevel("Level 1");
		new GameObject("Cursor Setter").AddComponent<CursorSetter>();
		CursorScaler scaler = new GameObject("Cursor Scaler").AddComponent<CursorScaler>();
		scaler.animator = scaler.gameObject.AddComponent<Animator>();
		scaler.cursorAnimator = new GameObject("Cursor Art").AddComponent<Animator>();
		scaler.particles = new[] { scaler.gameObject.AddComponent<ParticleSystem>() };
		// Makes the cursor scaler hide its art while in gamepad mode.
		scaler.minimizeWhenGamepad = true;
		InGameMenu menu = Object.FindObjectOfType<InGameBackButton>().inGameMenu;
		Run(0.2f);
		// Gamepad mode hides the system cursor.
		Assert.False(Screen.showCursor);

		// State is checked before each Start press: running, paused, running again, with time
		// stopped while paused.
		foreach (bool paused in new[] { false, true, false })
		{
			Assert.Equal(paused, menu.gameObject.activeSelf);
			Assert.Equal(paused ? 0 : 1, Time.timeScale);
			Assert.Equal(!paused, scaler.animator.GetBool("Visible"));
			Assert.Equal(!paused, scaler.cursorAnimator.enabled && scaler.particles[0].enableEmission);
			Pad.SetButton("Start", true);
			Scenes.Frame();
			Pad.SetButton("Start", false);
			Scenes.Frame();
		}
	}

	[Fact]
	public void OnTheMapStartClosesTheLeaderboardThenActivatesTheMainMenuButton()
	{
		Application.LoadLevel("Map");
		MapInitializer map = Object.FindObjectOfType<MapInitializer>();
		GameObject ui = new GameObject("Back");
		MapBackButton back = ui.AddComponent<MapBackButton>();
		back.levelUnlocker = map.levelUnlocker;
		SteamLeaderboardPopulator board = back.steamLeaderboard = ui.AddComponent<SteamLeaderboardPopulator>();
		board.panel = new GameObject("Panel");
		MainMenuButton main = back.mainMenuButton = ui.AddComponent<MainMenuButton>();
		main.animator = ui.AddComponent<Animator>();
		main.rayCastBlocker = new GameObject("Blocker").AddComponent<Image>();
		main.rayCastBlocker.gameObject.SetActive(false);
		main.mapScoller = map.mapScroller;
		main.continueButton = ui.AddComponent<ContinueButton>();
		main.unlocker = map.levelUnlocker;
		main.desktopMapScroller = map.desktopMapScroller;
		main.visibilityThreshold = 1000;
		Run(0.1f);
		// Opens the leaderboard so the first Start press has it to close.
		board.PopulateLeaderboard("Level 1");

		// The first press only closes the leaderboard, leaving the blocker off; the second opens
		// the main menu and turns the blocker on.
		foreach (bool closing in new[] { true, false })
		{
			Pad.SetButton("Start", true);
			Scenes.Frame();
			Pad.SetButton("Start", false);
			Assert.False(board.Activated || board.panel.activeSelf);
			Assert.Equal(!closing, main.rayCastBlocker.gameObject.activeSelf);
		}
	}
}
