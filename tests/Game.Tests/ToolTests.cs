/*
 * Checks the developer menu and the FPS counter. OpenMenu loads the map and builds a menu with a
 * hidden canvas, a whole-number slider up to 36 and a text, then presses M to show it. Open reads
 * which of the map's level buttons are unlocked. A change made in the menu reloads the map only
 * when the menu closes. The tests detect the reload by the menu object being destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
	/// <summary>The map with the developer menu (closed canvas, level slider, text), opened with M.</summary>
	static DeveloperMenu OpenMenu()
	{
		Application.LoadLevel("Map");
		DeveloperMenu menu = new GameObject("Developer Menu").AddComponent<DeveloperMenu>();
		menu.canvas = new GameObject("Canvas").AddComponent<Canvas>();
		menu.canvas.gameObject.SetActive(false);
		menu.slider = new GameObject("Slider").AddComponent<Slider>();
		menu.slider.maxValue = 36;
		menu.slider.wholeNumbers = true;
		menu.text = new GameObject("Text").AddComponent<Text>();
		Scenes.Frame();
		PauseTests.Press(KeyCode.M);
		Assert.True(menu.canvas.gameObject.activeSelf);
		return menu;
	}

	static bool[] Open()
	{
		return Object.FindObjectOfType<MapInitializer>().levelButtons.Select(b => !b.Locked).ToArray();
	}

	[Fact]
	public void TheDeveloperMenuSetsTheHighestPassedLevelAndReloadsTheMap()
	{
		DeveloperMenu menu = OpenMenu();
		// With nothing saved, the first two of the six level buttons are unlocked.
		Assert.Equal(new[] { true, true, false, false, false, false }, Open());

		menu.slider.value = 5;
		menu.RefreshTextValue();
		Assert.Equal("Set highest passed level:\n5", menu.text.text);
		menu.SetHighestLevel();
		menu.CloseMenu();
		Assert.False(menu.canvas.gameObject.activeSelf);
		// Closing after a change reloads Map within 0.5 s, which destroys this menu. With level 5
		// passed, every button opens.
		Run(0.5f);

		Assert.False(menu);
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.All(Open(), Assert.True);
		ReloadPrefs();
		Assert.Equal(5, DataManager.GetHighestPassedLevel());
	}

	[Fact]
	public void ClosingReloadsOnlyAfterAChangeAndClearingLeavesNoProgress()
	{
		DeveloperMenu menu = OpenMenu();
		menu.CloseMenu();
		Run(0.5f);
		// Closing without a change leaves the menu in place.
		Assert.True(menu);

		menu = OpenMenu();
		menu.slider.value = 3;
		menu.SetHighestLevel();
		DataManager.SetKarma(40);
		// Clearing after setting discards both values: the reload shows the default unlocks, a
		// highest passed level of -1 and karma 100.
		menu.ClearPlayerPrefs();
		menu.CloseMenu();
		Run(0.5f);
		Assert.False(menu);
		Assert.Equal(new[] { true, true, false, false, false, false }, Open());
		ReloadPrefs();
		Assert.Equal(-1, DataManager.GetHighestPassedLevel());
		Assert.Equal(100, DataManager.GetKarma());
	}

	[Fact]
	public void TheFpsCounterLabelsItsReadingAndAverageEveryWindowOfGameTimeWhileEnabled()
	{
		FPSCounter counter = new GameObject("FPS Counter").AddComponent<FPSCounter>();
		// Until the first window ends, the reading is empty and the average is 0. By 1.1 s a
		// window has ended, and both show 50.
		Time.timeScale = 0.5f;
		Run(0.5f);
		Assert.Equal(new[] { "FPS: ", "AVG: 0" }, GUI.Labels.Skip(GUI.Labels.Count - 2));
		Run(0.6f);
		Assert.Equal(new[] { "FPS: 50.00", "AVG: 50" }, GUI.Labels.Skip(GUI.Labels.Count - 2));

		counter.showAverage = false;
		Scenes.Frame();
		// With the average hidden, the last two labels drawn are both FPS readings.
		Assert.Equal(new[] { "FPS: 50.00", "FPS: 50.00" }, GUI.Labels.Skip(GUI.Labels.Count - 2));
		// The frame drawn while the static flag is off adds no labels. The flag is set back on for
		// the tests that follow.
		FPSCounter.isEnabled = false;
		GUI.Labels.Clear();
		Scenes.Frame();
		FPSCounter.isEnabled = true;
		Assert.Empty(GUI.Labels);
	}
}
