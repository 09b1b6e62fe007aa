/*
 * Exercises enemy and level-object behaviour, one small scene per test, built from the Scenes
 * helpers and the builders at the end of the class. Most tests step frames and assert on
 * positions, states or spawned objects. Corners turns a movement into the rounded points where the
 * mover turned by more than 45 degrees, so path-following enemies can be checked as a list of
 * points. Projectile, NewPooler and the spawner builders create prefabs with Host.Prefab for
 * poolers and spawners to copy. Tests that spawn call Scenes.CreatePool after those prefabs are
 * wired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class EnemyTests : GameTest
{
	[Fact]
	public void FlowerInALevelTurnsToTheHeroAndShootsAProjectileThatKillsHim()
	{
		Ninja hero = Level();
		Flower flower = CreateEnemy<Flower>(Obj("Flower", null, new Vector3(6, 0.5f, 0)));
		flower.neck = Obj("Neck", flower.transform, new Vector3(0, 0.5f, 0)).transform;
		// The mouth sits 1.2 above the neck and holds the pooler of flower projectiles.
		flower.projectilePooler = NewPooler(Obj("Mouth", flower.neck, new Vector3(0, 1.2f, 0)).transform, Projectile<FlowerProjectile>());
		Scenes.CreatePool();

		Run(1.9f);
		// After 1.9 s the neck's up axis is expected to point left, toward the hero at x 0 (up.x
		// between -1 and -0.9).
		Assert.InRange(flower.neck.up.x, -1f, -0.9f);
		Assert.False(hero.Dead);
		// The shot is expected to reach and kill the hero within the next 0.9 s.
		Run(0.9f);
		Assert.True(hero.Dead);
		FlowerProjectile projectile = Object.FindObjectOfType<FlowerProjectile>();
		// The projectile records the flower's collider as its origin and turns its own collider
		// off after the hit.
		Assert.Same(flower.collider2D, projectile.origin);
		Assert.False(projectile.collider2D.enabled);
	}

	[Fact]
	public void SignalsCallTheirTargetsPrivateSignalMethods()
	{
		FishPusher pusher = Obj("Pusher").AddComponent<FishPusher>();
		Box(pusher.gameObject, 1, 1, true);
		Spawner spawner = Obj("Spawner").AddComponent<ControlAreaShareSpawner>();
		AnimationSignal animation = Obj("Door").AddComponent<AnimationSignal>();
		animation.animator = animation.gameObject.AddComponent<Animator>();
		animation.triggerName = "Open";

		// Each Signal names a method on its target object, and Invoke calls it at once, as the
		// asserts right after show.
		new Signal { target = pusher.gameObject, methodName = "Disable" }.Invoke();
		new Signal { target = spawner.gameObject, methodName = "Deactivate" }.Invoke();
		new Signal { target = animation.gameObject, methodName = "TriggerAnimation" }.Invoke();
		Assert.False(pusher.collider2D.enabled);
		Assert.False(spawner.activated);
		Assert.True(animation.animator.IsTriggerSet("Open"));
	}

	[Fact]
	public void PatrollingEnemyTurnsAtAWallAndWhereTheFloorEnds()
	{
		// The floor spans x -4 to 4, and a 1-wide, 3-tall wall at x 3.5 covers x 3 to 4 on the
		// floor layer.
		Scenes.CreateFloor(-4, 4);
		Box(Obj("Wall", null, new Vector3(3.5f, 1.5f, 0), Scenes.FloorLayer), 1, 3, false);
		PatrollingEnemy enemy = CreateEnemy<PatrollingEnemy>(Obj("Walker", null, new Vector3(0, 0.5f, 0)));
		// The floor sensor sits 0.4 ahead of the walker and just under its feet, so it leaves the
		// floor before the body does.
		Box(Obj("Floor Sensor", enemy.transform, new Vector3(0.4f, -0.55f, 0)), 0.1f, 0.1f, true).gameObject.AddComponent<FloorSensor>();

		List<float> xs = new List<float>();
		// 400 frames of x positions are recorded to find the turning points.
		for (int i = 0; i < 400; i++)
		{
			Scenes.Frame();
			xs.Add(enemy.transform.position.x);
		}
		// The furthest right must stay between 2.5 and 3, so the walker turns at the wall face.
		// The furthest left must lie between -4.1 and -3.4, near the floor's end at -4.
		Assert.InRange(xs.Max(), 2.5f, 3);
		Assert.InRange(xs.Min(), -4.1f, -3.4f);
		// A frame counts as a turn when two steps in a row change sign, so their product is
		// negative. For xs 1.0, 1.1, 1.05 the product is (-0.05)(0.1) < 0, which is one turn.
		int turns = Enumerable.Range(2, xs.Count - 2).Count(i => (xs[i] - xs[i - 1]) * (xs[i - 1] - xs[i - 2]) < 0);
		Assert.InRange(turns, 3, 4);
	}

	[Fact]
	public void ClimberRunsItsPathInOrderMirroredByItsInvertsAndTakesTheCrossroadsPrimaryPath()
	{
		// The first argument places the path object itself; the rest are the corners, here a
		// square 2 on a side.
		ClimberPath square = Path(new Vector3(1, 1, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 0));
		Climber climber = CreateEnemy<Climber>(Obj("Climber"));
		climber.Embark(square);
		// The climber starts at (2, 0) and runs the square back to (2, 0) after a full lap.
		Assert.Equal(new[] { new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(0, 0), new Vector2(2, 0) }, Corners(climber, 5));

		climber.SetInverts(true, false);
		// With the first invert flag on, the same square is expected to be run the other way
		// round.
		Assert.Equal(new[] { new Vector2(0, 2), new Vector2(2, 2), new Vector2(2, 0), new Vector2(0, 0) }, Corners(climber, 4));

		climber.SetInverts(false, false);
		// A small trigger at the square's (2, 0) corner whose primary path runs on to (4, 0).
		ClimberCrossRoad crossRoad = Obj("Cross Road", null, new Vector3(2, 0, 0)).AddComponent<ClimberCrossRoad>();
		Box(crossRoad.gameObject, 0.2f, 0.2f, true);
		crossRoad.primaryPath = Path(Vector3.zero, new Vector3(2, 0, 0), new Vector3(4, 0, 0));
		// Passing the cross road at (2, 0), the climber takes the primary path out to (4, 0) and
		// turns again at (2, 0).
		Assert.Equal(new[] { new Vector2(2, 2), new Vector2(0, 2), new Vector2(0, 0), new Vector2(4, 0), new Vector2(2, 0) }, Corners(climber, 5));
	}

	[Fact]
	public void BirdVisitsItsPointsInTurn()
	{
		Bird bird = CreateEnemy<Bird>(Obj("Bird"));
		bird.model = Obj("Model", bird.transform).transform;
		bird.head = Obj("Head", bird.model).transform;
		bird.movementPoints = new[] { new Vector3(3, 0, 0), new Vector3(3, 3, 0) }.Select(p => Obj("Point", null, p).AddComponent<BirdTargetPoint>()).ToList();
		// The bird goes back and forth between its two points.
		Assert.Equal(new[] { new Vector2(3, 0), new Vector2(3, 3), new Vector2(3, 0), new Vector2(3, 3) }, Corners(bird, 4));
	}

	[Fact]
	public void CannonProjectilesBreakADamageableWallWithItsHitsFromProjectiles()
	{
		Cannon cannon = Obj("Cannon", null, new Vector3(0, 1, 0)).AddComponent<Cannon>();
		cannon.firePosition = cannon.transform;
		cannon.shootInterval = 0.5f;
		// A shot every 0.5 s with force 500 at a wall of 2 hp.
		cannon.shootForce = 500;
		cannon.pooler = NewPooler(cannon.transform, Projectile<BasicProjectile>());
		DamageableWall wall = CreateEnemy<DamageableWall>(Obj("Wall", null, new Vector3(3, 1, 0)));
		wall.rigidbody2D.isKinematic = true;
		// Wider than its hit box, which would stop the projectiles first.
		wall.GetComponent<BoxCollider2D>().size = new Vector2(1.4f, 2);
		wall.hp = 2;
		wall.colliders = new[] { wall.collider2D };
		wall.flasher = wall.gameObject.AddComponent<SpriteFlasher>();
		Scenes.CreatePool();

		Run(0.8f);
		// Not yet dying at 0.8 s. By 1.3 s the wall is dead, inactive and its collider is off.
		Assert.False(wall.Dying);
		Run(0.5f);
		Assert.True(wall.Dead);
		Assert.False(wall.gameObject.activeSelf);
		Assert.False(wall.collider2D.enabled);
	}

	[Fact]
	public void FishLeapsAlongItsVelocityAndFromTheWasteGoesBackToThePoolAndWakesTheConnectedSpawner()
	{
		Level();
		Fish fishPrefab = CreateEnemy<Fish>(Host.Prefab("Fish"), true);
		fishPrefab.particlePosition = fishPrefab.transform;
		FishSpawner spawner = NewFishSpawner(fishPrefab), connected = NewFishSpawner(fishPrefab);
		// The connected spawner doesn't spawn on a timer, so its only spawn must come from this
		// spawner's fish.
		spawner.connectedSpawners = new[] { connected };
		connected.dontSpawnWithTimer = true;
		Scenes.CreatePool();

		Run(0.2f);
		Fish fish = (Fish)spawner.Spawns.Single();
		Assert.True(fish.rigidbody2D.velocity.y > 0);
		// The fish is rising and faces along its velocity to within one degree.
		Assert.True(Vector3.Angle(fish.transform.right, fish.rigidbody2D.velocity) < 1);
		float time = 0.2f;
		// Polls in 0.1 s steps, up to 10 s, until the connected spawner has spawned.
		while (connected.NoSpawns && time < 10)
		{
			Run(0.1f);
			time += 0.1f;
		}
		// The wake-up must not come before the fish's returnToWasteTime.
		Assert.InRange(time, fish.returnToWasteTime, 10);
		Assert.True(fish.transform.position.y < spawner.transform.position.y);
		// 0.6 s more, and the fish must be back in the pool while the connected spawner holds
		// exactly one spawn.
		Run(0.6f);
		Assert.True(fish.ReadyForPull);
		Assert.Single(connected.Spawns);
	}

	[Fact]
	public void FlyersAndPathMoversFromTheirSpawnersFollowTheirCurvesAndPaths()
	{
		Level();
		// A fixed seed keeps any random choices the same on every run.
		Random.seed = 1;
		FlyingEnemySpawner flyers = Obj("Flyers", null, new Vector3(-5, 5, 0)).AddComponent<FlyingEnemySpawner>();
		flyers.poolPrefab = CreateEnemy<PatrollingFlyer>(Host.Prefab("Flyer"), true).transform;
		// Line(4) makes the curve's value equal the elapsed time up to 4 s, so the flyer's x
		// should be -5 plus that time.
		flyers.xMotion.curve = Line(4);
		flyers.spiritCount = 2;
		// The path object sits at (10, 8) with corners (10, 8), (12, 8) and (12, 10).
		ClimberPath path = Path(new Vector3(10, 8, 0), new Vector3(10, 8, 0), new Vector3(12, 8, 0), new Vector3(12, 10, 0));
		PathFlyerSpawner pathFlyers = Obj("Path Flyers", null, new Vector3(10, 6, 0)).AddComponent<PathFlyerSpawner>();
		pathFlyers.poolPrefab = CreateEnemy<PathFlyer>(Host.Prefab("Path Flyer"), true).transform;
		pathFlyers.path = path;
		ClimberPathMoverSpawner movers = Obj("Movers", null, new Vector3(9, 11, 0)).AddComponent<ClimberPathMoverSpawner>();
		movers.poolPrefab = Host.Prefab("Mover").AddComponent<ClimberPathMover>().transform;
		movers.poolPrefab.gameObject.AddComponent<Poolable>();
		movers.poolPrefab.GetComponent<ClimberPathMover>().speed = 10;
		movers.interval = 5;
		movers.path = path;
		Scenes.CreatePool();

		Scenes.Frame();
		PatrollingFlyer flyer = (PatrollingFlyer)flyers.Spawns.Single();
		Assert.Same(flyers.xMotion.curve, flyer.xMotion.curve);
		Assert.Equal(2, flyer.spiritCount);
		Scenes.Frame();
		float start = flyer.transform.position.x;
		Assert.True(start > -4.5f);
		Run(0.2f);
		// 0.2 s later the flyer has moved 0.2 right and stays at y 5.
		Assert.True(Vector3.Distance(flyer.transform.position, new Vector3(start + 0.2f, 5, 0)) < 0.01f);
		Assert.Equal(-5 + flyer.xMotion.Value, flyer.transform.position.x, 4);

		// The path flyer loops the triangle and returns to (10, 8).
		Assert.Equal(new[] { new Vector2(10, 8), new Vector2(12, 8), new Vector2(12, 10), new Vector2(10, 8) }, Corners(pathFlyers.Spawns.Single(), 4));
		Assert.Null(Object.FindObjectOfType<ClimberPathMover>());
		// The movers spawn on a 5 s interval, so frames run until one appears.
		while (!Object.FindObjectOfType<ClimberPathMover>())
			Scenes.Frame();
		Poolable mover = Object.FindObjectOfType<ClimberPathMover>().GetComponent<Poolable>();
		// At speed 10 the mover turns at (12, 10), (10, 8) and (12, 8), then is ready for the pool
		// within 0.3 s.
		Assert.Equal(new[] { new Vector2(12, 10), new Vector2(10, 8), new Vector2(12, 8) }, Corners(mover, 3));
		Run(0.3f);
		Assert.True(mover.ReadyForPull);
	}

	[Fact]
	public void ShootingEnemyFiresEachIntervalAtOnceFromItsFireTriggerAndNotWhileHurt()
	{
		Level();
		PatrollingShootingEnemy enemy = CreateEnemy<PatrollingShootingEnemy>(Obj("Shooter", null, new Vector3(5, 0.5f, 0)));
		enemy.speed = 0;
		enemy.shootInterval = 1;
		enemy.hp = 2;
		enemy.projectilePooler = NewPooler(Obj("Muzzle", enemy.transform, new Vector3(0.8f, 0, 0)).transform, Projectile<BasicProjectile>());
		enemy.animator = enemy.gameObject.AddComponent<Animator>();
		enemy.gameObject.AddComponent<EnemyHurtAnimation>().recoverTime = 1.5f;
		Box(Obj("Fire Trigger", null, new Vector3(0, 0.5f, 0)), 1, 1, true).gameObject.AddComponent<ShootingEnemyFireTrigger>().shooters = new[] { enemy };
		Scenes.CreatePool();
		// shots counts this enemy's projectiles that are out of the pool, meaning not ready to be
		// pulled.
		System.Func<int> shots = () => enemy.projectilePooler.pool.poolables.Count(p => !p.ReadyForPull);

		Run(0.1f);
		// The hero starts inside the fire trigger at x 0, so the first shot is expected at once.
		Assert.Equal(1, shots());
		Run(1);
		Assert.Equal(2, shots());
		ClickAt(enemy.transform.position);
		// A click hurts the 2-hp enemy, and for the 1.5 s recovery no shot comes even though the 1
		// s interval passes.
		Run(1.5f);
		Assert.True(enemy.Hurting && enemy.animator.IsTriggerSet("Hurt"));
		Assert.Equal(2, shots());
		Run(0.5f);
		Assert.Equal(Enemy.HealthState.healthy, enemy.StateOfHealth);
		// After recovery the hit box and the component are active again.
		Assert.True(enemy.transform.Find("Hit Box").gameObject.activeSelf && enemy.enabled);
		Run(1);
		// Shooting resumes after recovery.
		Assert.Equal(3, shots());
	}

	[Fact]
	public void LevelObjectsSwitchOnTriggersAndTheHerosDistanceStopCollisionsAndAlphaIntroGoes()
	{
		Level();
		GameObject[] targets = Enumerable.Range(0, 3).Select(i => Obj("Target")).ToArray();
		targets[0].SetActive(false);
		targets[1].SetActive(false);
		EnableByTrigger enabler = Box(Obj("Enabler", null, new Vector3(0, 0.5f, 0)), 1, 1, true).gameObject.AddComponent<EnableByTrigger>();
		enabler.targets = new[] { targets[0] };
		EnableDisableTrigger switcher = Box(Obj("Switcher", null, new Vector3(0, 0.5f, 0)), 1, 1, true).gameObject.AddComponent<EnableDisableTrigger>();
		switcher.enablees = new[] { targets[1] };
		switcher.disablees = new[] { targets[2] };
		// With an activation distance of 5, the controller at x 3 is near enough to the hero at x
		// 0 and the one at x 20 is not.
		ColliderActivationController near = Activation(3), far = Activation(20);
		Collider2D plank = Box(Obj("Plank", null, new Vector3(8, 3, 0)), 4, 0.2f, false);
		// The plank at y 3 spans x 6 to 10. The crate at 7 ignores it and falls to the floor, near
		// y 0.5. The crate at 9 lands on the plank's top at 3.1, which puts its centre near 3.6.
		Rigidbody2D falling = Crate(7), landing = Crate(9);
		plank.gameObject.AddComponent<IgnoreCollisions>().ignoredColliders = new[] { falling.collider2D };
		AlphaIntro intro = Obj("Intro").AddComponent<AlphaIntro>();
		intro.activationDelay = 0.5f;

		Run(0.4f);
		Assert.True(targets[0].activeSelf && targets[1].activeSelf && !targets[2].activeSelf);
		Assert.False(enabler.collider2D.enabled);
		Assert.True(near.GetComponentInChildren<Collider2D>().enabled);
		Assert.False(far.GetComponentInChildren<Collider2D>().enabled);
		// A destroyed Unity object tests as false, so this checks the intro is still there; the
		// later check expects it gone.
		Assert.True(intro);
		// Swapping the two places is expected to swap which colliders are on.
		far.transform.position = near.transform.position;
		near.transform.position = new Vector3(20, 0, 0);
		Run(1.1f);
		Assert.False(intro);
		Assert.False(near.GetComponentInChildren<Collider2D>().enabled);
		Assert.True(far.GetComponentInChildren<Collider2D>().enabled);
		Assert.InRange(falling.position.y, 0.4f, 0.6f);
		Assert.InRange(landing.position.y, 3.5f, 3.7f);
	}

	[Fact]
	public void FollowersCrateLasersAndClimberPlatformControllersApplyWhatTheyReadEachStep()
	{
		Transform target = Obj("Target", null, new Vector3(3, 4, 0)).transform;
		target.rotation = Quaternion.Euler(0, 0, 45);
		FollowAndRotateToTarget follower = Obj("Follower").AddComponent<FollowAndRotateToTarget>();
		follower.target = target;
		ParticleStartColorAnimator colour = Obj("Colour").AddComponent<ParticleStartColorAnimator>();
		colour.particles = colour.gameObject.AddComponent<ParticleSystem>();
		colour.targetColor = Color.red;
		CrateLaser crate = Obj("Crate Laser").AddComponent<CrateLaser>();
		crate.crateEdge = Obj("Edge", null, new Vector3(8, 2, 0)).transform;
		crate.laserStartPoint = Obj("Start", null, new Vector3(2, 0, 0)).transform;
		crate.yThresholdPoint = Obj("Threshold", null, new Vector3(0, 1, 0)).transform;
		crate.laser = Obj("Laser", null, new Vector3(0, 0.5f, 0)).AddComponent<Laser>();
		PlatformMover platform = Obj("Platform").AddComponent<PlatformMover>();
		platform.motion.curve = Line(4);
		platform.offset = Vector3.up;
		// The platform stays still until the second half of the test turns it on.
		platform.enabled = false;
		ClimberPathChangerWithMovingPlatform changer = platform.gameObject.AddComponent<ClimberPathChangerWithMovingPlatform>();
		changer.heightObject = platform.transform;
		changer.lowObject = Obj("Low", null, new Vector3(0, 1, 0)).transform;
		changer.crossRoad = Obj("Cross Road").AddComponent<ClimberCrossRoad>();
		changer.normalPath = Path(Vector3.zero);
		changer.heightPath = Path(Vector3.up);
		changer.movingPlatformTrigger = Box(Obj("Ride", platform.transform), 1, 1, true).gameObject.AddComponent<ClimberMovingPlatformTrigger>();
		ClimberPlatformTriggerController controller = platform.gameObject.AddComponent<ClimberPlatformTriggerController>();
		controller.platformMover = platform;
		controller.targetCollider = Box(Obj("Stop"), 1, 1, true);

		Scenes.Frame();
		Assert.True(follower.transform.position == target.position && follower.transform.rotation == target.rotation);
		Assert.Equal(Color.red, colour.particles.startColor);
		// While the crate edge is above the threshold point at y 1, the laser keeps unit scale.
		Assert.Equal(Vector3.one, crate.laser.transform.localScale);
		Assert.Same(changer.normalPath, changer.crossRoad.primaryPath);
		Assert.False(changer.movingPlatformTrigger.collider2D.enabled || controller.targetCollider.enabled);
		// The edge now sits below the threshold.
		crate.crateEdge.position = new Vector3(8, 0.5f, 0);
		platform.enabled = true;
		Run(1.2f);
		// The laser spans from the start x 2 to the edge x 8: its centre is (2 + 8) / 2 = 5 and
		// its x scale is 8 - 2 = 6.
		Assert.Equal(new Vector3(5, 0.5f, 0), crate.laser.transform.position);
		Assert.Equal(new Vector3(6, 1, 1), crate.laser.transform.localScale);
		Assert.Same(changer.heightPath, changer.crossRoad.primaryPath);
		Assert.True(changer.movingPlatformTrigger.collider2D.enabled && controller.targetCollider.enabled);
	}

	// ---- builders ----

	static Ninja Level()
	{
		Scenes.CreateSoundManager();
		Scenes.CreateFloor(-10, 10);
		Ninja hero = Scenes.CreateHero(new Vector3(0, 0.5f, 0));
		Scenes.CreateCamera();
		return hero;
	}

	/// <summary>
	/// A prefab named after T: a gravity-free trigger circle of radius 0.2 with particles and a
	/// launch force of 500.
	/// </summary>
	static Transform Projectile<T>() where T : BasicProjectile
	{
		GameObject go = Host.Prefab(typeof(T).Name);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		go.AddComponent<CircleCollider2D>().radius = 0.2f;
		go.collider2D.isTrigger = true;
		T projectile = go.AddComponent<T>();
		projectile.particles = go.AddComponent<ParticleSystem>();
		projectile.launchForce = 500;
		return go.transform;
	}

	/// <summary>
	/// A pooler under at that copies prefab.
	/// </summary>
	static Pooler NewPooler(Transform at, Transform prefab)
	{
		Pooler pooler = Obj("Pooler", at).AddComponent<Pooler>();
		pooler.poolPrefab = prefab;
		return pooler;
	}

	/// <summary>
	/// Placed at (3, -3) and turned 90 degrees, so the spawner's right axis points up.
	/// </summary>
	static FishSpawner NewFishSpawner(Fish prefab)
	{
		FishSpawner spawner = Obj("Fish Spawner", null, new Vector3(3, -3, 0)).AddComponent<FishSpawner>();
		spawner.transform.rotation = Quaternion.Euler(0, 0, 90);
		spawner.poolPrefab = prefab.transform;
		spawner.jumpForce = 500;
		spawner.splashParticles = spawner.gameObject.AddComponent<ParticleSystem>();
		return spawner;
	}

	/// <summary>
	/// A path object at position with one child transform for each point, in the given order.
	/// </summary>
	internal static ClimberPath Path(Vector3 position, params Vector3[] points)
	{
		ClimberPath path = Obj("Path", null, position).AddComponent<ClimberPath>();
		path.pathObjects = points.Select(p => Obj("Point", null, p).transform).ToList();
		return path;
	}

	/// <summary>Runs frames until the mover has turned at count points (rounded); returns them.</summary>
	static Vector2[] Corners(Component mover, int count)
	{
		List<Vector2> corners = new List<Vector2>();
		Vector2 last = mover.transform.position, direction = Vector2.zero;
		for (int i = 0; i < 1000 && corners.Count < count; i++)
		{
			Scenes.Frame();
			Vector2 now = mover.transform.position, step = now - last;
			if (step.sqrMagnitude > 0 && direction.sqrMagnitude > 0 && Vector3.Angle(step, direction) > 45)
				corners.Add(new Vector2(Mathf.Round(last.x), Mathf.Round(last.y)));
			if (step.sqrMagnitude > 0)
				direction = step;
			last = now;
		}
		return corners.ToArray();
	}

	/// <summary>
	/// Two keys with slope 1 make the curve's value equal its time from 0 to end.
	/// </summary>
	static AnimationCurve Line(float end)
	{
		return new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(end, end, 1, 1));
	}

	/// <summary>
	/// A controller at x with a 1x1 trigger child whose enabled state the tests read.
	/// </summary>
	static ColliderActivationController Activation(float x)
	{
		ColliderActivationController controller = Obj("Activation", null, new Vector3(x, 0, 0)).AddComponent<ColliderActivationController>();
		controller.activationDistance = 5;
		Box(Obj("Part", controller.transform), 1, 1, true);
		return controller;
	}

	/// <summary>
	/// A dynamic 1x1 box at height 5 that falls under gravity.
	/// </summary>
	static Rigidbody2D Crate(float x)
	{
		GameObject crate = Obj("Crate", null, new Vector3(x, 5, 0));
		Box(crate, 1, 1, false);
		return crate.AddComponent<Rigidbody2D>();
	}
}
