/*
 * Plays through the boss fight in a scene that Boss builds and Host registers as "Boss". The fight
 * goes through the clicks that break the orb's shells, the second form, the cockpit with its two
 * rooms, fist and weak point, and the black spirit that leads to the win signal. Boss stores the
 * pieces it makes in the fields below. The tests then fire animation events by hand, such as
 * SpawnFromPipes, EndSideAttack and Die, and read the triggers set on the animators. WinSignals
 * counts "Win" events posted to the Fabric event manager, so the tests can check the win is
 * signalled only once.
 */
using System.Linq;
using Fabric;
using UnityEngine;
using Xunit;
using static Scenes;

public class BossTests : GameTest
{
	/// <summary>
	/// Filled by Boss each time the scene is built, so after a second load they refer to the newest
	/// objects.
	/// </summary>
	Ninja hero;
	MuroShell[] shells;
	Animator secondForm, incubator, fist;
	CoreCockpit cockpit;
	CoreDamageTarget weakPoint;
	CoreFistAnimationEvents fistEvents;
	CoreCockpitAnimationEvents cockpitEvents;
	EventManager sounds;

	[Fact]
	public void BreakingTheShellsAndTheWeakPointReleasesTheBlackSpiritAndTheWinSignalsRunOnce()
	{
		// Three shells, at x 3, 5 and 7.
		Host.RegisterScene("Boss", () => Boss(new Vector3(3, 0.5f, 0), new Vector3(5, 0.5f, 0), new Vector3(7, 0.5f, 0)));
		Application.LoadLevel("Boss");
		Run(0.5f);
		// Each shell is clicked in turn, and frames run until MuroShell.count drops to 2, then 1,
		// then 0. The 1 s pause runs only between shells, so the timing below is measured from the
		// last break.
		for (int i = 0; i < 3; i++)
		{
			ClickAt(shells[i].transform.position);
			while (MuroShell.count > 2 - i)
				Scenes.Frame();
			if (i < 2)
				Run(1);
		}
		// The orb died with the last shell; its death signal starts the second form after deathDelay 1 s.
		Run(0.9f);
		// 0.9 s and then 1.1 s after the last break fall either side of the one-second death
		// delay.
		Assert.False(secondForm.IsTriggerSet("Start"));
		Run(0.2f);
		Assert.True(secondForm.IsTriggerSet("Start"));
		Assert.True(incubator.IsTriggerSet("Split"));
		// Boss leaves the cockpit inactive, so the test switches it on itself.
		cockpit.gameObject.SetActive(true);

		Run(2.1f);
		// 2.1 s after activation the fist is expected to have set its Hit trigger. SpawnFromPipes
		// then fires the animation event after which the weak point must be showing.
		Assert.True(fist.IsTriggerSet("Hit"));
		fistEvents.SpawnFromPipes();
		Assert.True(weakPoint.gameObject.activeSelf);
		ClickAt(weakPoint.transform.position);
		Run(0.5f);
		// The first of the weak point's 2 hp is gone: the first room is dead and the weak point is
		// hidden again.
		Assert.True(cockpit.rooms[0].Dead);
		Assert.False(weakPoint.gameObject.activeSelf);
		Run(1);
		// One second later the cockpit is expected at the second room's point, at x 8.
		Assert.InRange(Vector3.Distance(cockpit.rooms[1].cockPitPoint.position, cockpit.transform.position), 0, 0.01f);
		Assert.True(fist.IsTriggerSet("Side Hit"));
		fistEvents.EndSideAttack();
		Run(2.1f);
		fistEvents.SpawnFromPipes();
		ClickAt(weakPoint.transform.position);
		Run(0.5f);
		Assert.True(weakPoint.Dead);
		Assert.True(cockpit.animator.IsTriggerSet("Die"));

		cockpitEvents.Die();
		cockpitEvents.ActivateBlackSpirit();
		// No win 2 s after the black spirit starts. By 5 s the spirit is gone and there is exactly
		// one win, and another second adds no second one.
		Run(2);
		Assert.Equal(0, WinSignals);
		Run(3);
		Assert.False(cockpitEvents.blackSpirit.gameObject.activeSelf);
		Assert.Equal(1, WinSignals);
		Run(1);
		Assert.Equal(1, WinSignals);
	}

	[Fact]
	public void AWeakPointThatOutlastsTheRoomsIsStruckAgainInTheLastRoomUntilTheCockpitDies()
	{
		// A single shell, and the weak point's hp is raised to 3 while the cockpit has only two
		// rooms.
		Host.RegisterScene("Boss", () => Boss(new Vector3(3, 0.5f, 0)));
		Application.LoadLevel("Boss");
		weakPoint.hp = 3;
		cockpit.gameObject.SetActive(true);
		// Each cycle waits for Hit, then resets it so the next check sees a fresh trigger, fires
		// SpawnFromPipes and clicks the weak point.
		for (int hit = 0; hit < 3; hit++)
		{
			Run(2.1f);
			Assert.True(fist.IsTriggerSet("Hit"));
			fist.ResetTrigger("Hit");
			fistEvents.SpawnFromPipes();
			Assert.True(weakPoint.gameObject.activeSelf);
			ClickAt(weakPoint.transform.position);
			Run(1.5f);
			// The side attack is ended by hand only after the first hit.
			if (hit == 0)
				fistEvents.EndSideAttack();
		}
		Assert.True(weakPoint.Dead);
		Assert.True(cockpit.animator.IsTriggerSet("Die"));
		Assert.True(cockpit.rooms.All(room => room.Dead));
	}

	[Fact]
	public void EachLoadOfTheBossLevelCountsItsOwnShells()
	{
		Host.RegisterScene("Boss", () => Boss(new Vector3(3, 0.5f, 0), new Vector3(5, 0.5f, 0)));
		Application.LoadLevel("Boss");
		Run(0.1f);
		// Two shells were built, so the count is 2.
		Assert.Equal(2, MuroShell.count);
		Application.LoadLevel("Boss");
		Run(0.1f);
		// A second load must give 2 again, not 4, so the static count follows the current load
		// only.
		Assert.Equal(2, MuroShell.count);
	}

	[Fact]
	public void AClickOnAShellAttacksTheNearestLivingShell()
	{
		// Clicked at (3, 1.5): a dead shell 1 away, living ones 2 and 4 away, and the clicked one 5 away whose hit box reaches it.
		Host.RegisterScene("Boss", () => Boss(new Vector3(3, 0.5f, 0), new Vector3(5, 1.5f, 0), new Vector3(-1, 1.5f, 0), new Vector3(3, 6.5f, 0)));
		Application.LoadLevel("Boss");
		// Stretched to 11 units tall so that, as set out above, it reaches the click point.
		shells[3].transform.Find("Hit Box").GetComponent<BoxCollider2D>().size = new Vector2(1, 11);
		Run(0.5f);
		ClickAt(shells[0].transform.position);
		Run(1);
		Assert.True(shells[0].Dead);

		ClickAt(new Vector3(3, 1.5f, 0));
		// From (3, 1.5) shell 1 is 2 away and shell 2 is 4 away. The dead shell 0, at distance 1,
		// and the clicked shell 3, at distance 5, are passed over.
		Assert.Same(shells[1].transform, hero.AttackTarget);
	}

	/// <summary>
	/// The number of "Win" events posted to the event manager so far.
	/// </summary>
	int WinSignals
	{
		get { return sounds.PostedEvents.Count(e => e.eventName == "Win"); }
	}

	/// <summary>
	/// The boss level: the orb and its shells with the incubator, the second form's animator (the orb's
	/// death signal), the cockpit (inactive until that animation) in two rooms with its fist and weak
	/// point, the black spirit and the win signals, which post the "Win" sound event.
	/// </summary>
	void Boss(params Vector3[] shellPositions)
	{
		Scenes.CreateFloor(-10, 20);
		hero = Scenes.CreateHero(new Vector3(0, 0.5f, 0));
		Camera camera = Scenes.CreateCamera();
		// The camera's InputManager is swapped for CoreInputManager, whose ray only hits the enemy
		// layer and which is given the shells and the aim swords.
		Object.DestroyImmediate(camera.GetComponent<InputManager>());
		CoreInputManager input = camera.gameObject.AddComponent<CoreInputManager>();
		input.rayCastLayer = 1 << Scenes.EnemyLayer;
		input.aimSwords = Object.FindObjectOfType<AimSwords>();
		sounds = Obj("Fabric").AddComponent<EventManager>();

		CoreOrb orb = Obj("Orb", null, new Vector3(10, 5, 0)).AddComponent<CoreOrb>();
		orb.heightChangers = Obj("Height Changers");
		secondForm = Obj("Second Form").AddComponent<Animator>();
		AnimationSignal start = secondForm.gameObject.AddComponent<AnimationSignal>();
		start.animator = secondForm;
		start.triggerName = "Start";
		// The orb's death calls TriggerAnimation on the second form, and its AnimationSignal sets
		// the "Start" trigger the first test checks.
		orb.deathSignals = new[] { new Signal { target = secondForm.gameObject, methodName = "TriggerAnimation" } };
		// The same shell array goes to the input manager, the incubator and the shells field.
		input.muroShells = shells = shellPositions.Select(p => CreateEnemy<MuroShell>(Obj("Shell", null, p), true)).ToArray();
		foreach (MuroShell shell in shells)
		{
			// Kinematic so the shells stay where they were placed, free of gravity.
			shell.rigidbody2D.isKinematic = true;
			shell.coreOrb = orb;
			shell.animator = shell.gameObject.AddComponent<Animator>();
		}
		CoreIncubatorMachine machine = Obj("Incubator", null, new Vector3(10, 2, 0)).AddComponent<CoreIncubatorMachine>();
		machine.muroshells = shells;
		machine.splitter = machine.gameObject.AddComponent<Splitter>();
		// The incubator's animator is shared with its splitter; the first test reads the "Split"
		// trigger on it.
		machine.splitter.animator = incubator = machine.gameObject.AddComponent<Animator>();

		GameObject cockpitObject = Obj("Cockpit");
		cockpit = cockpitObject.AddComponent<CoreCockpit>();
		cockpit.animator = cockpitObject.AddComponent<Animator>();
		// Rooms at x 4 and x 8, in that order, which is the order the weak point's hits move the
		// cockpit through.
		cockpit.rooms = new[] { Room(4), Room(8) };
		// A child of the cockpit, so it goes inactive along with the cockpit below.
		weakPoint = CreateEnemy<CoreDamageTarget>(Obj("Weak Point", cockpitObject.transform), true);
		weakPoint.rigidbody2D.isKinematic = true;
		weakPoint.hp = 2;
		weakPoint.cockpit = cockpit;
		weakPoint.damageFlasher = weakPoint.gameObject.AddComponent<SpriteFlasher>();
		cockpit.damageTarget = weakPoint;
		CoreFist coreFist = Obj("Fist").AddComponent<CoreFist>();
		coreFist.cockpit = cockpit;
		coreFist.fistAnimator = fist = coreFist.gameObject.AddComponent<Animator>();
		cockpit.fist = coreFist;
		fistEvents = coreFist.gameObject.AddComponent<CoreFistAnimationEvents>();
		fistEvents.coreFist = coreFist;
		cockpitEvents = cockpitObject.AddComponent<CoreCockpitAnimationEvents>();
		cockpitEvents.cockpit = cockpit;
		cockpitEvents.splitToPieces = cockpitObject.AddComponent<SplitToPieces>();
		// Deactivated only after every component is attached and wired.
		cockpitObject.SetActive(false);

		CoreBlackSpirit spirit = Obj("Black Spirit", null, new Vector3(12, 2, 0)).AddComponent<CoreBlackSpirit>();
		cockpitEvents.blackSpirit = spirit;
		CoreWinSignals win = Obj("Win Signals").AddComponent<CoreWinSignals>();
		win.blackSpirit = spirit;
		SignalSound winSound = win.gameObject.AddComponent<SignalSound>();
		winSound.parentSound = false;
		winSound.startEvent = "Win";
		// The win signal calls StartSound on its own object, whose SignalSound posts "Win" as a
		// sound of its own (parentSound is off).
		win.signals = new[] { new Signal { target = win.gameObject, methodName = "StartSound" } };
	}

	/// <summary>
	/// A room at x with side attack points 2 units to either side, an up point at y 6, and a
	/// trigger collider for its Splitter. Its own transform serves as the cockpit point.
	/// </summary>
	static CoreRoom Room(float x)
	{
		CoreRoom room = Obj("Room", null, new Vector3(x, 0.5f, 0)).AddComponent<CoreRoom>();
		room.cockPitPoint = room.transform;
		room.leftSideAttackPoint = Obj("Left", null, new Vector3(x - 2, 0.5f, 0)).transform;
		room.rightSideAttackPoint = Obj("Right", null, new Vector3(x + 2, 0.5f, 0)).transform;
		room.upAttackPoint = Obj("Up", null, new Vector3(x, 6, 0)).transform;
		room.splitterCollider = room.gameObject.AddComponent<BoxCollider2D>();
		room.splitterCollider.isTrigger = true;
		room.gameObject.AddComponent<Splitter>();
		return room;
	}
}
