/*
 * Tests what finishing Level 1 records. The exit stops the run clock. The highest passed level,
 * the star count and the best time are saved and survive a prefs reload, and the in-memory "new"
 * flags report what changed. The Finish helper builds a run with chosen time and spirits by
 * idling, crediting spirits, then placing the hero just above the exit. The clock and time-format
 * checks share this file because they read the same run time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FinishTests : GameTest
{
	public FinishTests()
	{
		PersistingManager.newHighestLevel = PersistingManager.newStarScore = false;
	}

	/// <summary>Level 1 left idle for the given time (1 s earns the time star, 2 spirits the spirit star), then the hero is set into the exit.</summary>
	static ScoreManager Finish(float seconds, int spirits = 0)
	{
		Application.LoadLevel("Level 1");
		ScoreManager score = Camera.main.GetComponent<ScoreManager>();
		// Lowered limits let short idle runs decide the stars: 0.5 s earns the time star and 1.5 s
		// misses it.
		score.timeForStar = 1;
		score.spiritsForStar = 2;
		// Run steps 0.02 s frames, so 1.5 s is 75 frames before the hero is moved.
		Run(seconds);
		for (int i = 0; i < spirits; i++)
			score.SpiritCollected();
		// One unit above the exit; the 5 frames of Run(0.1f) let the exit register the hero.
		Object.FindObjectOfType<Ninja>().transform.position = Object.FindObjectOfType<Exit>().transform.position + Vector3.up;
		Run(0.1f);
		// Asserted here so every caller works with a run that really finished.
		Assert.True(Object.FindObjectOfType<Exit>().LevelFinished);
		return score;
	}

	[Fact]
	public void WalkingIntoTheExitSavesTheRunAndFlagsTheMap()
	{
		Application.LoadLevel("Level 1");
		Exit exit = Object.FindObjectOfType<Exit>();
		ScoreManager score = Camera.main.GetComponent<ScoreManager>();
		Run(1);
		Host.SetAxis("Horizontal", 1);
		// The cap of 600 frames is 12 s of walking; the loop stops on the frame the exit reports
		// the finish.
		for (int i = 0; i < 600 && !exit.LevelFinished; i++)
			Scenes.Frame();
		float time = score.CurrentTime;
		Run(0.5f);

		Assert.True(exit.LevelFinished);
		Assert.InRange(time, 5, 10);
		// Half a second later the time is unchanged, so the clock stopped at the finish.
		Assert.Equal(time, score.CurrentTime);
		Assert.True(PersistingManager.newHighestLevel);
		Assert.Equal(1, PersistingManager.CurrentLevel);
		ReloadPrefs();
		Assert.Equal(1, DataManager.GetHighestPassedLevel());
		Assert.Equal(2, DataManager.GetLevelStars("Level 1"));
		// Compared to 3 decimal places, since the saved float may differ slightly.
		Assert.Equal(time, DataManager.GetBestTime(1), 3);
	}

	[Fact]
	public void StarsNeedTheTimeLimitAndTheSpiritsAndTheBestCountIsKept()
	{
		// 1.5 s misses the 1 s limit but 2 spirits meet the spirit limit, giving 2 stars, the
		// first count saved, so no new-star flag.
		ScoreManager slow = Finish(1.5f, 2);
		Assert.False(slow.SufficientTime);
		Assert.True(slow.SufficientSpirits);
		Assert.Equal(2, DataManager.GetLevelStars("Level 1"));
		Assert.False(PersistingManager.newStarScore);

		// Time star without spirits is again 2 stars; the saved best is not beaten, so the flag
		// stays false.
		ScoreManager fast = Finish(0.5f, 1);
		Assert.True(fast.SufficientTime);
		Assert.False(fast.SufficientSpirits);
		Assert.Equal(2, DataManager.GetLevelStars("Level 1"));
		Assert.False(PersistingManager.newStarScore);

		// Both limits met gives 3, more than the kept 2, so the flag is raised.
		Finish(0.5f, 2);
		Assert.Equal(3, DataManager.GetLevelStars("Level 1"));
		Assert.True(PersistingManager.newStarScore);
	}

	[Fact]
	public void OnlyAFasterRunReplacesTheBestTime()
	{
		Assert.True(Finish(1).NewBestTime);
		float first = DataManager.GetBestTime(1);
		Assert.True(Finish(0.5f).NewBestTime);
		float best = DataManager.GetBestTime(1);
		// 0.8 s is slower than the kept 0.5 s run, so the best stays.
		Assert.False(Finish(0.8f).NewBestTime);

		ReloadPrefs();
		// The second run idles 0.5 s less than the first, so its time sits at least 0.4 s below.
		Assert.InRange(best, 0.5f, first - 0.4f);
		Assert.Equal(best, DataManager.GetBestTime(1));
	}

	[Fact]
	public void TimesFormatWithRoundingAndTheClockShowsTheRunTime()
	{
		Assert.Equal("1:15.50", Helpers.TimeToString(75.5f));
		// 59.996 rounds to 60.00 seconds, which carries into the minutes.
		Assert.Equal("1:00.00", Helpers.TimeToString(59.996f));
		Assert.Equal("0:05.00", Helpers.TimeToStringForClock(5));
		Assert.Equal("1:05.00", Helpers.TimeToStringForClock(65));

		GameObject go = new GameObject("Clock");
		Clock clock = go.AddComponent<Clock>();
		clock.canvas = go.AddComponent<Canvas>();
		clock.clockText = go.AddComponent<Text>();
		clock.animator = go.AddComponent<Animator>();
		clock.clockParent = Scenes.Obj("Clock Parent", go.transform).transform;
		clock.ortographicReferenceSize = 5;
		// Starts off so one toggle must turn it on and save 1.
		PlayerPrefs.SetInt("Clock On", 0);
		Scenes.Frame();
		Clock.ToggleClock();
		ReloadPrefs();
		Assert.Equal(1, PlayerPrefs.GetInt("Clock On"));

		Application.LoadLevel("Level 1");
		ScoreManager score = Camera.main.GetComponent<ScoreManager>();
		// With 0.02 s frames the first time not below 12.49 is 12.50.
		while (score.CurrentTime < 12.49f)
			Scenes.Frame();
		// The clock updates before the camera's ScoreManager: it shows this time next frame.
		Scenes.Frame();
		Assert.Equal("0:12.50", clock.clockText.text);
		Assert.True(clock.animator.GetBool("Visible"));
	}
}
