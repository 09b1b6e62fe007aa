/*
 * Covers the level map. Map writes saved progress and the level the player came from into
 * DataManager and PersistingManager, then loads a scene built by Scenes.CreateMap with six
 * buttons. The tests check which buttons are locked or hidden and how the keys and the vertical
 * axis move the desktop selection. They also check the dotted unlock of a newly reached level, how
 * the progression blocker sizes the scroll area, and the continue button's scroll back. Run
 * advances game time so the scrolls and unlock animations can finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MapTests : GameTest
{
	/// <summary>Loads a 6-button map (scene 3, with extra setup) after passing `highest`, coming from level `current`.</summary>
	static MapInitializer Map(int highest, int current, bool newHighest = false, Action<MapInitializer> setup = null)
	{
		// Progress is stored before the load, since the buttons' locks and stars reflect it as
		// soon as the scene is up.
		DataManager.SetHighestLevel(highest);
		PersistingManager.CurrentLevel = current;
		PersistingManager.newHighestLevel = newHighest;
		// Clears the star and large spirit flags, so newHighestLevel is the only reward flag a
		// test can set.
		PersistingManager.newStarScore = PersistingManager.newLargeSpirit = false;
		// setup runs inside the scene builder, so it can change the map's components before the
		// scene runs its first frame.
		Host.RegisterScene("Test Map", () =>
		{
			MapInitializer map = Scenes.CreateMap(6);
			setup?.Invoke(map);
		});
		Application.LoadLevel("Test Map");
		return Object.FindObjectOfType<MapInitializer>();
	}

	[Fact]
	public void SavedProgressOpensTheButtonsAndTheKeysMoveTheSelection()
	{
		// Three, one and two stars for levels 1 to 3, with highest level 3 and the player coming
		// back from level 2.
		DataManager.SetLevelStars("Level 1", 3);
		DataManager.SetLevelStars("Level 2", 1);
		DataManager.SetLevelStars("Level 3", 2);
		MapInitializer map = Map(3, 2);
		List<LevelButton> buttons = map.levelButtons;

		// Highest level 3 leaves buttons 0 to 3 open and locks button 4, while the sixth button is
		// left inactive.
		Assert.Equal(new[] { false, false, false, false, true }, buttons.Take(5).Select(b => b.Locked));
		Assert.False(buttons[5].gameObject.activeSelf);
		Assert.Equal(new[] { 3, 1, 2, 0, 0 }, buttons.Take(5).Select(b => b.stars.Count(s => s.activeSelf)));
		// Coming from level 2 selects button 1, so buttons count from zero while levels count from
		// one.
		Run(1.5f);
		Assert.True(buttons[1].Selected);

		// Two D presses move the selection from button 1 to button 3, and the map then scrolls it
		// to x 0.
		PauseTests.Press(KeyCode.D);
		PauseTests.Press(KeyCode.D);
		Run(1.5f);
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 6).Where(i => buttons[i].Selected));
		Assert.Equal(0, buttons[3].transform.position.x, 1);

		// Up on the menu button, which has no level and no leaderboard, selects nothing.
		for (int i = 0; i < 4; i++)
		{
			// From button 3, four presses go 2, 1, 0 and then to the menu button.
			PauseTests.Press(KeyCode.A);
			Run(1);
		}
		Assert.Same(map.desktopMapScroller.menuHackButton, map.desktopMapScroller.ButtonToMoveTo);
		Host.SetAxis("Vertical", 1);
		Run(0.1f);
		Assert.Null(map.desktopMapScroller.LeaderboardButton);
	}

	[Fact]
	public void WithoutProgressTwoLevelsAreOpenAndALockedOneDoesNotOpen()
	{
		// -1 means no level passed, and buttons 0 and 1 are still open.
		List<LevelButton> buttons = Map(-1, 0).levelButtons;
		Assert.Equal(new[] { false, false, true, true, true }, buttons.Take(5).Select(b => b.Locked));

		// Opening a locked button starts no loading screen.
		buttons[2].OpenLevel();
		Assert.False(LoadingScreen.LoadingActivated);
	}

	[Fact]
	public void ANewHighestLevelUnlocksTheNextButtonAlongItsPath()
	{
		// Level 3 was just passed for the first time. The map clears the flag at once and starts
		// unlocking button 3, whose path dots all begin hidden.
		MapInitializer map = Map(3, 3, true);
		LevelButton next = map.levelButtons[3];
		Transform[] dots = next.path.transform.Cast<Transform>().ToArray();
		Assert.False(PersistingManager.newHighestLevel);
		Assert.True(map.levelUnlocker.Unlocking);
		Assert.True(next.Locked);
		Assert.DoesNotContain(dots, d => d.gameObject.activeSelf);

		// At 1.1 s the first dot shows but the button is still locked; by 2.1 s every dot shows,
		// the button is open and Unlocking has ended.
		Run(1.1f);
		Assert.True(next.Locked);
		Assert.True(dots[0].gameObject.activeSelf);
		Run(1);
		Assert.False(next.Locked);
		Assert.All(dots, d => Assert.True(d.gameObject.activeSelf));
		Assert.False(map.levelUnlocker.Unlocking);
		// The newly opened button is then scrolled to x 0.
		Run(1.5f);
		Assert.Equal(0, next.transform.position.x, 1);
	}

	[Fact]
	public void TheProgressionBlockerCutsTheMapAtTheNextBarrierAndBreaksTheOnePassed()
	{
		GameObject area = null, content = null, end = null, turd = null, part = null;
		SplitToPieces pieces = null;
		// The blocker's references are set inside setup, so they are in place before the loaded
		// scene runs it.
		Map(2, 2, true, map =>
		{
			MapProgressionBlocker blocker = map.progressionBlocker;
			area = Scenes.Rect("Scroll Area", null, Vector3.zero);
			content = Scenes.Rect("Content", area.transform, Vector3.zero);
			end = new GameObject("Scroll End");
			turd = new GameObject("Barrier");
			pieces = new GameObject("Barrier Pieces").AddComponent<SplitToPieces>();
			part = Scenes.Obj("Piece", pieces.transform);
			part.AddComponent<Rigidbody2D>();
			part.AddComponent<BodyPart>().useColliders = false;
			blocker.scrollTransform = (RectTransform)area.transform;
			blocker.scrollContent = content.transform;
			blocker.scrollEndHack = end.transform;
			blocker.progressionTurd = turd.transform;
			blocker.unlockTurdPieces = pieces;
			blocker.unlockDelay = 0.5f;
			// Two barriers: up to level 2, with width 200 and a target at x 20, and up to level 5,
			// with width 500 and a target at x 50.
			blocker.infos = new[] { 2, 5 }.Select(level => new ProgressionBlockerInfo { highestAllowedLevel = level, scrollTransformWidth = level * 100, target = Scenes.Rect("Barrier " + level, null, new Vector3(level * 10, 0, 0)).transform }).ToArray();
		});

		// With level 2 newly passed, the level 5 barrier applies: the area is 500 wide, and the
		// scroll end and barrier move to its target at x 50. The pieces go to x 20, the barrier
		// just passed.
		Assert.Equal(500, ((RectTransform)area.transform).sizeDelta.x);
		Assert.Same(area.transform, content.transform.parent);
		Assert.Equal(new Vector3(50, 0, 0), end.transform.position);
		Assert.Equal(new Vector3(50, 0, 0), turd.transform.position);
		Assert.Equal(new Vector3(20, 0, 0), pieces.transform.position);
		// After unlockDelay 0.5 s the broken piece has been moved under the scroll area.
		Run(1);
		Assert.Same(area.transform, part.transform.parent);
	}

	[Fact]
	public void ContinueScrollsBackToTheFurthestOpenLevel()
	{
		ContinueButton continueButton = null;
		MapInitializer map = Map(3, 1, false, m =>
		{
			continueButton = new GameObject("Continue Button").AddComponent<ContinueButton>();
			continueButton.rayCastBlocker = m.levelUnlocker.rayCastBlocker;
			continueButton.mapScoller = m.mapScroller;
			continueButton.mapInitializer = m;
			continueButton.desktopMapScroller = m.desktopMapScroller;
			// A linear curve from 0 to 1 over one second drives the continue scroll.
			continueButton.scrollMotion = Scenes.Ticker(new Keyframe(0, 0), new Keyframe(1, 1));
		});
		// Coming from level 1, button 0 is selected first.
		Run(1.5f);
		Assert.True(map.levelButtons[0].Selected);

		// With highest level 3, continue goes to button 3: the scroller ends at StartXPos and
		// button 3 sits at x 0 and is selected. The continue button and the raycast blocker are
		// then switched off.
		continueButton.Activate();
		Run(1.5f);
		Assert.Equal(map.StartXPos, map.mapScroller.anchoredPosition.x, 2);
		Assert.Equal(0, map.levelButtons[3].transform.position.x, 1);
		Assert.Same(map.levelButtons[3].transform, map.desktopMapScroller.ButtonToMoveTo);
		Assert.True(map.levelButtons[3].Selected);
		Assert.False(continueButton.enabled);
		Assert.False(continueButton.rayCastBlocker.gameObject.activeSelf);
	}
}
