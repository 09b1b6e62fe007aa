using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamepadTests : GameTest
{
	static Player Pad
	{
		get { return ReInput.players.GetPlayer(0); }
	}

	[Fact]
	public void TheRightStickAimsTheCursorAtAnEnemyAndTheRightTriggerAttacksIt()
	{
		Scenes.CreateFloor(-10, 20);
		Ninja hero = Scenes.CreateHero(new Vector3(0, 0.5f, 0));
		Scenes.CreateCamera();
		Enemy enemy = ((GameObject)Object.Instantiate(Scenes.CreateEnemyPrefab().gameObject, new Vector3(4, 0.5f, 0), Quaternion.identity)).GetComponent<Enemy>();
		Host.SetAxis("Gamepad Horizontal", 1);
		Run(0.1f);
		Host.SetAxis("Gamepad Horizontal", 0);
		Assert.True(GamepadInputManager.GamepadOn);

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

		Assert.Equal(enemy.transform, hero.AttackTarget);
		Run(1);
		Assert.True(enemy.Dead);
		ReloadPrefs();
		Assert.True(GamepadInputManager.GetGamepadOnSetting());
	}

	[Fact]
	public void TheGamepadAxesSwitchToTheGamepadAndTheAKeyBackToTheMouse()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject cursor = new GameObject("Cursor");
		cursor.AddComponent<InGameCursor>();
		ControllerIcons icons = new GameObject("Controller Icons").AddComponent<ControllerIcons>();
		icons.animator = icons.gameObject.AddComponent<Animator>();
		Host.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(3, 2, 0)));
		Run(0.1f);

		Host.SetAxis("Gamepad Vertical", -1);
		Scenes.Frame();
		Host.SetAxis("Gamepad Vertical", 0);
		Scenes.Frame();
		Assert.True(icons.animator.IsTriggerSet("Gamepad"));
		// The stick's offset outlives scenes, so the cursor goes the way it has room.
		float before = cursor.transform.position.x, way = before > 0 ? -1 : 1;
		Pad.SetAxis("Right Stick Horizontal", way);
		Run(0.2f);
		Assert.InRange((cursor.transform.position.x - before) * way, 2.5f, 3.1f);

		Host.SetKey(KeyCode.A, true);
		Run(0.1f);
		Assert.False(GamepadInputManager.GamepadOn);
		Assert.True(icons.animator.IsTriggerSet("Mouse"));
		Assert.True(Vector2.Distance(new Vector2(3, 2), cursor.transform.position) < 0.01f);
		ReloadPrefs();
		Assert.False(GamepadInputManager.GetGamepadOnSetting());
	}

	[Fact]
	public void OnTheMapTheStickMovesDownTheMenuAndRightOffItsEdgeBackToTheMap()
	{
		PlayerPrefs.SetInt("GamepadOn", 1);
		Application.LoadLevel("Map");
		DesktopMapScroller scroller = Object.FindObjectOfType<DesktopMapScroller>();
		GamepadMenu menu = new GameObject("Start Menu Buttons").AddComponent<GamepadMenu>();
		menu.buttons = Enumerable.Range(0, 3).Select(i => new GameObject("Menu Button " + i).AddComponent<Button>()).ToArray();
		for (int i = 0; i < 3; i++)
			menu.buttons[i].transform.position = new Vector3(-4, 1 - i, 0);
		menu.mapScroller = scroller;
		scroller.gamepadMenuNavigator = menu.gameObject.AddComponent<GamepadMenuNavigator>();
		scroller.gamepadMenuNavigator.menu = menu;
		Run(0.1f);
		Assert.True(scroller.MenuModeOn);

		Host.SetAxis("Vertical", -1);
		Run(0.1f);
		Host.SetAxis("Vertical", 0);
		Assert.Equal(menu.buttons[1], menu.activeButton);

		Host.SetAxis("HorizontalJoystick", 1);
		Run(0.1f);
		Assert.False(scroller.MenuModeOn);
		Assert.Contains(scroller.ButtonToMoveTo, scroller.levelButtons);
	}
}
