/*
 * Checks the sound layer by reading what was posted to the audio EventManager. Posted filters the
 * posted events by action and, optionally, by parent object, and returns their names in posting
 * order. Group finds a named group under the FabricDestroyer instance so its mute flag can be
 * read. The tests cover the SFX and music buttons and their saved choices, parented sounds across
 * a level load and song fading. They also cover footsteps and trigger areas, a level song across a
 * death restart, and platform, box, drop and boulder sounds.
 */
using System.Linq;
using Fabric;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : GameTest
{
	/// <summary>
	/// Two separate sprite instances let Assert.Same tell which one a button shows.
	/// </summary>
	readonly Sprite on = new Sprite(), off = new Sprite();

	static GroupComponent Group(string name)
	{
		return FabricDestroyer.instance.transform.Find(name).GetComponent<GroupComponent>();
	}

	static string[] Posted(EventAction action, GameObject parent = null)
	{
		// The test `!parent` uses the implicit bool of UnityEngine.Object, so a null parent turns
		// the parent filter off. Posting order is kept, which the exact-sequence asserts depend
		// on.
		return EventManager.Instance.PostedEvents.Where(e => e.action == action && (!parent || e.parent == parent)).Select(e => e.eventName).ToArray();
	}

	/// <summary>The map with its SFX and music buttons, after its first frame.</summary>
	(SFXButton sfx, MusicButton music) LoadMap()
	{
		Application.LoadLevel("Map");
		SFXButton sfx = new GameObject("SFX Button").AddComponent<SFXButton>();
		sfx.image = sfx.gameObject.AddComponent<Image>();
		sfx.soundsOnButton = on;
		sfx.soundsOffButton = off;
		MusicButton music = new GameObject("Music Button").AddComponent<MusicButton>();
		music.image = music.gameObject.AddComponent<Image>();
		music.musicOnSprite = on;
		music.musicOffSprite = off;
		// The frame lets both buttons pick their starting sprite from the current mute state.
		Scenes.Frame();
		return (sfx, music);
	}

	[Fact]
	public void TheSfxButtonMutesSoundEffectsAndTheSavedChoiceIsAppliedAfterARestart()
	{
		SFXButton button = LoadMap().sfx;
		// Nothing is saved yet, so sound effects start unmuted.
		Assert.Same(on, button.image.sprite);

		button.ToggleMute();
		// A muted effect is still posted: the mute shows on the SFX group, while the music group
		// is untouched.
		SoundManager.PlaySound("Menu/Click");
		Assert.Equal("Menu/Click", Posted(EventAction.PlaySound).Last());
		Assert.True(Group("SFX Group").Mute);
		Assert.False(Group("Music Group").Mute);
		Assert.Same(off, button.image.sprite);

		// A new start of the game: the static mute flag is back at its default, only the save remains.
		SoundManager.UnmuteSoundEffects();
		// After the reload only the saved choice is left to mute the group again when the map
		// loads.
		ReloadPrefs();
		button = LoadMap().sfx;
		Assert.True(Group("SFX Group").Mute);
		Assert.Same(off, button.image.sprite);

		// Toggling back unmutes at once and stores 0 under "SFX Muted".
		button.ToggleMute();
		ReloadPrefs();
		Assert.False(Group("SFX Group").Mute);
		Assert.Equal(0, PlayerPrefs.GetInt("SFX Muted"));
	}

	[Fact]
	public void TheMusicButtonTogglesTheMusicGroupAndTheSavedChoiceIsAppliedOnTheNextLoad()
	{
		MusicButton button = LoadMap().music;
		button.ToggleMute();
		Assert.True(Group("Music Group").Mute);
		Assert.Same(off, button.image.sprite);

		ReloadPrefs();
		button = LoadMap().music;
		// The music mute here can only come from the save read at the new load.
		Assert.True(SoundManager.MusicMuted);
		Assert.Same(off, button.image.sprite);

		button.ToggleMute();
		ReloadPrefs();
		button = LoadMap().music;
		Assert.False(SoundManager.MusicMuted);
		Assert.Same(on, button.image.sprite);
	}

	[Fact]
	public void ParentedSoundsStopAtALevelLoadAndAreQueuedUntilTheNewSceneUnlocks()
	{
		Application.LoadLevel("Level 1");
		Scenes.Frame();
		GameObject hum = new GameObject("Hum");
		// A parented sound is posted with the given object as its parent, which Posted can filter
		// on.
		SoundManager.PlayParentedSound("Level/Hum", hum);
		EventManager first = EventManager.Instance;
		Assert.Equal(new[] { "Level/Hum" }, Posted(EventAction.PlaySound, hum));

		// Changing level through the loading screen stops Level/Hum on the EventManager that
		// posted it.
		LoadingScreen.instance.Activate("Level 2");
		Scenes.Frame();
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Contains(first.PostedEvents, e => e.eventName == "Level/Hum" && e.action == EventAction.StopSound);
		// Sounds requested before the new scene unlocks are held back. One of them loses its
		// parent before it is released.
		GameObject kept = new GameObject("Kept"), gone = new GameObject("Gone");
		SoundManager.PlayParentedSound("Level/Door", kept);
		SoundManager.PlayParentedSound("Level/Lamp", gone);
		Object.DestroyImmediate(gone);
		Scenes.Frame();
		Assert.Empty(Posted(EventAction.PlaySound));

		// Within 0.3 s the held sounds are released. Only the one whose parent still exists is
		// played, and it keeps that parent.
		Run(0.3f);
		Assert.Equal(new[] { "Level/Door" }, Posted(EventAction.PlaySound));
		Assert.Equal(kept, EventManager.Instance.PostedEvents[0].parent);
	}

	[Fact]
	public void ASongFadedOutAndPlayedAgainComesBackToItsOwnVolume()
	{
		AudioSource source = new GameObject("Song").AddComponent<AudioSource>();
		source.volume = 0.8f;
		Song song = source.gameObject.AddComponent<Song>();
		Scenes.Frame();
		// The song starts playing by itself in its first frame.
		Assert.True(source.isPlaying);

		Song.StopPlaying();
		Run(1);
		// A second of fading brings the volume to zero.
		Assert.InRange(source.volume, -0.05f, 0);

		// Replaying fades back to the source's own 0.8, reaching 0.3 to 0.5 after 0.4 s.
		song.Play();
		Run(0.4f);
		Assert.InRange(source.volume, 0.3f, 0.5f);
		Run(1);
		Assert.Equal(0.8f, source.volume, 3);
	}

	[Fact]
	public void TheWalkingHeroPostsFootstepsAndATriggerAreaPlaysOnEntryAndStopsAfterItLeaves()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		GameObject step = Host.Prefab("Footstep");
		step.AddComponent<PlayEventAtStart>().eventName = "Ninja/Footstep";
		FootstepsSound footsteps = hero.gameObject.AddComponent<FootstepsSound>();
		footsteps.footStepsSound = step.transform;
		footsteps.interval = 0.3f;
		// The stop event is posted with the play action too, so entering and leaving the water
		// both appear under PlaySound.
		SoundTriggerArea area = Scenes.Box(Scenes.Obj("Water", null, new Vector3(3, 1, 0)), 1, 1, true).gameObject.AddComponent<SoundTriggerArea>();
		area.playEvent = "Water/Enter";
		area.stopEvent = "Water/Exit";
		Run(0.5f);
		// Standing still posts no footsteps and never reaches the water at x 3.
		Assert.Empty(Posted(EventAction.PlaySound));

		Host.SetAxis("Horizontal", 1);
		Run(1.6f);
		// With a footstep every 0.3 s, 1.6 s of walking gives about five steps, hence the range of
		// 4 to 6.
		Assert.InRange(Posted(EventAction.PlaySound).Count(e => e == "Ninja/Footstep"), 4, 6);
		Assert.Equal(new[] { "Water/Enter", "Water/Exit" }, Posted(EventAction.PlaySound).Where(e => e.StartsWith("Water")));
	}

	/// <summary>A 1 x 1 trigger standing on the floor at x.</summary>
	static GameObject Area(string name, float x)
	{
		return Scenes.Box(Scenes.Obj(name, null, new Vector3(x, 0.4f, 0)), 1, 1, true).gameObject;
	}

	[Fact]
	public void TheLevelSongIsNotReplayedAfterADeathRestartAndAreasAnswerTheHero()
	{
		Host.RegisterScene("Song Level", () =>
		{
			Scenes.CreateLevel(30);
			Object.FindObjectOfType<Checkpoint>().gameObject.SetActive(false);
			LevelSong song = new GameObject("Song").AddComponent<LevelSong>();
			song.startEvent = "Music/Level";
			song.stopEvent = "Music/Stop";
		});
		Application.LoadLevel("Song Level");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// The gate's body lets the floor and the hero's feet touch it too; only the hero counts.
		GameObject gate = Area("Gate", 3);
		gate.AddComponent<Rigidbody2D>().isKinematic = true;
		GenericSoundTrigger trigger = gate.AddComponent<GenericSoundTrigger>();
		trigger.counterPart = hero.gameObject;
		trigger.enterSound = "Gate/In";
		trigger.exitSound = "Gate/Out";
		PlaySoundFromAnimation animation = new GameObject("Bats").AddComponent<PlaySoundFromAnimation>();
		Area("Cave", 6).AddComponent<AnimationSoundArea>().soundSource = animation;
		// After 0.2 s only the level song has been posted.
		Run(0.2f);
		Assert.Equal(new[] { "Music/Level" }, Posted(EventAction.PlaySound));

		// The hero is not in the cave yet, so this bat sound is dropped.
		animation.PlaySound("Bats/Early");
		// The hero is placed in the gate and then in the cave, so moving on from the gate posts
		// Gate/Out.
		foreach (float x in new[] { 3, 6 })
		{
			hero.transform.position = new Vector3(x, 0.5f, 0);
			Run(0.2f);
		}
		// Inside the cave the animation's sound is posted. Once the hero is at x 10, Bats/Late is
		// not.
		animation.PlaySound("Bats/Flap");
		hero.transform.position = new Vector3(10, 0.5f, 0);
		Run(0.2f);
		animation.PlaySound("Bats/Late");
		Assert.Equal(new[] { "Music/Level", "Gate/In", "Gate/Out", "Bats/Flap" }, Posted(EventAction.PlaySound));
		// The gate sounds are parented to the hero; the bat sound is not.
		Assert.Equal(new[] { "Gate/In", "Gate/Out" }, Posted(EventAction.PlaySound, hero.gameObject));

		// A fatal hit, then a click on the hero after a second, restarts the level. The old hero
		// is destroyed, and the restarted scene has posted nothing, so the song is not replayed.
		hero.TakeDamage(hero.transform, true);
		Run(1);
		ClickAt(hero.transform.position);
		Scenes.Frame();
		Assert.False(hero);
		Assert.Empty(Posted(EventAction.PlaySound));
		// An ordinary load of the same scene does start the song again.
		Application.LoadLevel("Song Level");
		Scenes.Frame();
		Assert.Equal(new[] { "Music/Level" }, Posted(EventAction.PlaySound));
	}

	static CurveTickerSound Tick(string soundEvent, float time)
	{
		// Pairs an event with a time on the mover's 0 to 1 motion. The platform test shows each
		// one posted once per pass over that time.
		return new CurveTickerSound { soundEvent = soundEvent, time = time };
	}

	static MovableBoxSounds Box(float x, float y)
	{
		GameObject go = Scenes.Obj("Box", null, new Vector3(x, y, 0));
		// fixedAngle stops the body from rotating, so the box slides and lands flat.
		go.AddComponent<Rigidbody2D>().fixedAngle = true;
		go.AddComponent<BoxCollider2D>();
		MovableBoxSounds box = go.AddComponent<MovableBoxSounds>();
		box.moveSoundStart = "Move";
		box.moveSoundStop = "Stop";
		box.smallCollisionSound = "Small";
		box.bigCollisionSound = "Big";
		return box;
	}

	[Fact]
	public void PlatformBoxAndDropSoundsFollowHowThingsMove()
	{
		Application.LoadLevel("Level 1");
		PlatformMover mover = new GameObject("Platform").AddComponent<PlatformMover>();
		// In 2.1 s this one-second motion passes 0.2 and 0.7 twice, and the close sound is never
		// posted. So the motion repeats in the opening direction until it is flipped.
		mover.motion = new CurveTicker { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)) };
		PlatformMoverSounds platform = mover.gameObject.AddComponent<PlatformMoverSounds>();
		platform.openSounds = new[] { Tick("Open", 0.2f), Tick("Opened", 0.7f) };
		platform.closeSounds = new[] { Tick("Close", 0.5f) };
		ManualPlatformMoverSounds manual = new GameObject("Manual").AddComponent<ManualPlatformMoverSounds>();
		manual.platformMover = mover;
		manual.openSounds = new[] { Tick("Manual", 0.5f) };
		// The box dropped from 1.5 posts the small collision sound; the one dropped from 4 posts
		// the big one.
		MovableBoxSounds low = Box(-5, 1.5f), high = Box(-8, 4);
		Run(2.1f);
		Assert.Equal(new[] { "Open", "Opened", "Open", "Opened" }, Posted(EventAction.PlaySound, mover.gameObject));
		Assert.Equal(2, Posted(EventAction.PlaySound, manual.gameObject).Length);
		Assert.Equal(new[] { "Small" }, Posted(EventAction.PlaySound, low.gameObject));
		Assert.Equal(new[] { "Big" }, Posted(EventAction.PlaySound, high.gameObject));

		// Disabling the manual sounds through a Signal keeps their count at 2 from here on.
		new Signal { target = manual.gameObject, methodName = "Disable" }.Invoke();
		// Pushing the low box for 0.2 s and then halting it posts Move and then Stop.
		low.rigidbody2D.velocity = new Vector2(3, 0);
		Run(0.2f);
		low.rigidbody2D.velocity = Vector2.zero;
		Run(0.8f);
		mover.motion.SetTime(0.9f);
		mover.motion.FlipDirection();
		Run(0.2f);
		// Six events means nothing new was posted in the 0.2 s after the flip, though the motion
		// ran back from 0.9 across 0.7. Close at 0.5 follows within the next 0.3 s.
		Assert.Equal(6, Posted(EventAction.PlaySound, mover.gameObject).Length);
		Run(0.3f);
		Assert.Equal("Close", Posted(EventAction.PlaySound, mover.gameObject).Last());
		Assert.Equal(2, Posted(EventAction.PlaySound, manual.gameObject).Length);
		Assert.Equal(new[] { "Small", "Move", "Stop" }, Posted(EventAction.PlaySound, low.gameObject));

		// The drop's animation events: a second start mid-fall keeps the first height.
		NinjaDropSounds drop = new GameObject("Drop").AddComponent<NinjaDropSounds>();
		drop.soundEvents = new[] { 1, 3, 6 }.Select(v => new SoundEventAndValue { soundEvent = "Drop " + v, value = v }).ToArray();
		void At(float y) => drop.transform.position = new Vector3(0, y, 0);
		// The three falls are 4.5, 0.2 and 10.3 units, posting Drop 3, Drop 1 and Drop 6.
		At(10);
		drop.StartDrop();
		At(8);
		drop.StartDrop();
		At(5.5f);
		drop.PlayDropSound();
		drop.StartDrop();
		At(5.3f);
		drop.PlayDropSound();
		drop.StartDrop();
		At(-5);
		drop.PlayDropSound();
		Assert.Equal(new[] { "Drop 3", "Drop 1", "Drop 6" }, Posted(EventAction.PlaySound, drop.gameObject));

		// Boulders: a straight drop posts its impact once, a slow touch or a disabler's boulder none.
		Scenes.CreateFloor(100, 110);
		BoulderSounds Boulder(float x, float y)
		{
			BoulderSounds boulder = Scenes.Box(Scenes.Obj("Boulder", null, new Vector3(x, y, 0)), 1, 1, false).gameObject.AddComponent<BoulderSounds>();
			boulder.gameObject.AddComponent<Rigidbody2D>().fixedAngle = true;
			boulder.impactSound = "Impact";
			return boulder;
		}
		// One boulder falls from 5.5, one starts just above the floor and one starts inside a
		// disabler with no delay.
		BoulderSounds dropped = Boulder(101, 5.5f), slow = Boulder(104, 0.52f), passed = Boulder(107, 5.5f);
		Scenes.Box(Scenes.Obj("Disabler", null, passed.transform.position), 2, 2, true).gameObject.AddComponent<BoulderSoundDisabler>().delay = 0;
		Run(2);
		Assert.Equal(new[] { "Impact" }, Posted(EventAction.PlaySound, dropped.gameObject));
		Assert.Empty(Posted(EventAction.PlaySound, slow.gameObject));
		Assert.Empty(Posted(EventAction.PlaySound, passed.gameObject));
	}
}
