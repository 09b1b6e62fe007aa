using System.Linq;
using Fabric;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : GameTest
{
	readonly Sprite on = new Sprite(), off = new Sprite();

	static GroupComponent Group(string name)
	{
		return FabricDestroyer.instance.transform.Find(name).GetComponent<GroupComponent>();
	}

	static string[] Posted(EventAction action, GameObject parent = null)
	{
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
		Scenes.Frame();
		return (sfx, music);
	}

	[Fact]
	public void TheSfxButtonMutesSoundEffectsAndTheSavedChoiceIsAppliedAfterARestart()
	{
		SFXButton button = LoadMap().sfx;
		Assert.Same(on, button.image.sprite);

		button.ToggleMute();
		SoundManager.PlaySound("Menu/Click");
		Assert.Equal("Menu/Click", Posted(EventAction.PlaySound).Last());
		Assert.True(Group("SFX Group").Mute);
		Assert.False(Group("Music Group").Mute);
		Assert.Same(off, button.image.sprite);

		// A new start of the game: the static mute flag is back at its default, only the save remains.
		SoundManager.UnmuteSoundEffects();
		ReloadPrefs();
		button = LoadMap().sfx;
		Assert.True(Group("SFX Group").Mute);
		Assert.Same(off, button.image.sprite);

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
		SoundManager.PlayParentedSound("Level/Hum", hum);
		EventManager first = EventManager.Instance;
		Assert.Equal(new[] { "Level/Hum" }, Posted(EventAction.PlaySound, hum));

		LoadingScreen.instance.Activate("Level 2");
		Scenes.Frame();
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Contains(first.PostedEvents, e => e.eventName == "Level/Hum" && e.action == EventAction.StopSound);
		GameObject kept = new GameObject("Kept"), gone = new GameObject("Gone");
		SoundManager.PlayParentedSound("Level/Door", kept);
		SoundManager.PlayParentedSound("Level/Lamp", gone);
		Object.DestroyImmediate(gone);
		Scenes.Frame();
		Assert.Empty(Posted(EventAction.PlaySound));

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
		Assert.True(source.isPlaying);

		Song.StopPlaying();
		Run(1);
		Assert.InRange(source.volume, -0.05f, 0);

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
		GameObject water = new GameObject("Water");
		water.transform.position = new Vector3(3, 1, 0);
		water.AddComponent<BoxCollider2D>().isTrigger = true;
		SoundTriggerArea area = water.AddComponent<SoundTriggerArea>();
		area.playEvent = "Water/Enter";
		area.stopEvent = "Water/Exit";
		Run(0.5f);
		Assert.Empty(Posted(EventAction.PlaySound));

		Host.SetAxis("Horizontal", 1);
		Run(1.6f);
		Assert.InRange(Posted(EventAction.PlaySound).Count(e => e == "Ninja/Footstep"), 4, 6);
		Assert.Equal(new[] { "Water/Enter", "Water/Exit" }, Posted(EventAction.PlaySound).Where(e => e.StartsWith("Water")));
	}
}
