using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void FlowerInALevelTurnsToTheHeroAndShootsAProjectileThatKillsHim()
	{
		Ninja hero = Level();
		Flower flower = NewEnemy<Flower>("Flower", new Vector3(6, 0.5f, 0));
		flower.neck = Obj("Neck", new Vector3(0, 0.5f, 0), flower.transform).transform;
		flower.projectilePooler = NewPooler(Obj("Mouth", new Vector3(0, 1.2f, 0), flower.neck).transform, Projectile<FlowerProjectile>());
		Scenes.CreatePool();

		Run(1.9f);
		Assert.InRange(flower.neck.up.x, -1f, -0.9f);
		Assert.False(hero.Dead);
		Run(0.9f);
		Assert.True(hero.Dead);
		FlowerProjectile projectile = Object.FindObjectOfType<FlowerProjectile>();
		Assert.Same(flower.collider2D, projectile.origin);
		Assert.False(projectile.collider2D.enabled);
	}

	[Fact]
	public void SignalsCallTheirTargetsPrivateSignalMethods()
	{
		FishPusher pusher = Obj("Pusher", Vector3.zero).AddComponent<FishPusher>();
		Box(pusher.gameObject, 1, 1, true);
		Spawner spawner = Obj("Spawner", Vector3.zero).AddComponent<ControlAreaShareSpawner>();
		AnimationSignal animation = Obj("Door", Vector3.zero).AddComponent<AnimationSignal>();
		animation.animator = animation.gameObject.AddComponent<Animator>();
		animation.triggerName = "Open";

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
		Scenes.CreateFloor(-4, 4);
		Box(Obj("Wall", new Vector3(3.5f, 1.5f, 0), null, Scenes.FloorLayer), 1, 3, false);
		PatrollingEnemy enemy = NewEnemy<PatrollingEnemy>("Walker", new Vector3(0, 0.5f, 0), false);
		Box(Obj("Floor Sensor", new Vector3(0.4f, -0.55f, 0), enemy.transform), 0.1f, 0.1f, true).gameObject.AddComponent<FloorSensor>();

		List<float> xs = new List<float>();
		for (int i = 0; i < 400; i++)
		{
			Scenes.Frame();
			xs.Add(enemy.transform.position.x);
		}
		Assert.InRange(xs.Max(), 2.5f, 3);
		Assert.InRange(xs.Min(), -4.1f, -3.4f);
		int turns = Enumerable.Range(2, xs.Count - 2).Count(i => (xs[i] - xs[i - 1]) * (xs[i - 1] - xs[i - 2]) < 0);
		Assert.InRange(turns, 3, 4);
	}

	[Fact]
	public void ClimberRunsItsPathInOrderMirroredByItsInvertsAndTakesTheCrossroadsPrimaryPath()
	{
		ClimberPath square = Path(new Vector3(1, 1, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 0));
		Climber climber = NewEnemy<Climber>("Climber", Vector3.zero);
		climber.Embark(square);
		Assert.Equal(new[] { new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(0, 0), new Vector2(2, 0) }, Corners(climber, 5));

		climber.SetInverts(true, false);
		Assert.Equal(new[] { new Vector2(0, 2), new Vector2(2, 2), new Vector2(2, 0), new Vector2(0, 0) }, Corners(climber, 4));

		climber.SetInverts(false, false);
		ClimberCrossRoad crossRoad = Obj("Cross Road", new Vector3(2, 0, 0)).AddComponent<ClimberCrossRoad>();
		Box(crossRoad.gameObject, 0.2f, 0.2f, true);
		crossRoad.primaryPath = Path(Vector3.zero, new Vector3(2, 0, 0), new Vector3(4, 0, 0));
		Assert.Equal(new[] { new Vector2(2, 2), new Vector2(0, 2), new Vector2(0, 0), new Vector2(4, 0), new Vector2(2, 0) }, Corners(climber, 5));
	}

	[Fact]
	public void BirdVisitsItsPointsInTurn()
	{
		Bird bird = NewEnemy<Bird>("Bird", Vector3.zero);
		bird.model = Obj("Model", Vector3.zero, bird.transform).transform;
		bird.head = Obj("Head", Vector3.zero, bird.model).transform;
		bird.movementPoints = new[] { new Vector3(3, 0, 0), new Vector3(3, 3, 0) }.Select(p => Obj("Point", p).AddComponent<BirdTargetPoint>()).ToList();
		Assert.Equal(new[] { new Vector2(3, 0), new Vector2(3, 3), new Vector2(3, 0), new Vector2(3, 3) }, Corners(bird, 4));
	}

	[Fact]
	public void CannonProjectilesBreakADamageableWallWithItsHitsFromProjectiles()
	{
		Cannon cannon = Obj("Cannon", new Vector3(0, 1, 0)).AddComponent<Cannon>();
		cannon.firePosition = cannon.transform;
		cannon.shootInterval = 0.5f;
		cannon.shootForce = 500;
		cannon.pooler = NewPooler(cannon.transform, Projectile<BasicProjectile>());
		DamageableWall wall = NewEnemy<DamageableWall>("Wall", new Vector3(3, 1, 0));
		wall.rigidbody2D.isKinematic = true;
		wall.hp = 2;
		wall.colliders = new[] { wall.collider2D };
		wall.flasher = wall.gameObject.AddComponent<SpriteFlasher>();
		Scenes.CreatePool();

		Run(0.8f);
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
		Fish fishPrefab = NewEnemy<Fish>("Fish", Vector3.zero, true, true);
		fishPrefab.particlePosition = fishPrefab.transform;
		FishSpawner spawner = NewFishSpawner(fishPrefab), connected = NewFishSpawner(fishPrefab);
		spawner.connectedSpawners = new[] { connected };
		connected.dontSpawnWithTimer = true;
		Scenes.CreatePool();

		Run(0.2f);
		Fish fish = (Fish)spawner.Spawns.Single();
		Assert.True(fish.rigidbody2D.velocity.y > 0);
		Assert.True(Vector3.Angle(fish.transform.right, fish.rigidbody2D.velocity) < 1);
		float time = 0.2f;
		while (connected.NoSpawns && time < 10)
		{
			Run(0.1f);
			time += 0.1f;
		}
		Assert.InRange(time, fish.returnToWasteTime, 10);
		Assert.True(fish.transform.position.y < spawner.transform.position.y);
		Run(0.6f);
		Assert.True(fish.ReadyForPull);
		Assert.Single(connected.Spawns);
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

	static GameObject Obj(string name, Vector3 localPosition, Transform parent = null, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A 0.8 x 1 body holding the "Hit Box" and "Ninja Damage Box" every enemy has.</summary>
	static T NewEnemy<T>(string name, Vector3 position, bool trigger = false, bool prefab = false) where T : Enemy
	{
		GameObject go = prefab ? Host.Prefab(name) : Obj(name, position, null, Scenes.EnemyLayer);
		go.AddComponent<Rigidbody2D>().fixedAngle = true;
		Box(go, 0.8f, 1, trigger);
		Box(Obj("Hit Box", Vector3.zero, go.transform, Scenes.EnemyLayer), 0.6f, 0.6f, true);
		Box(Obj("Ninja Damage Box", Vector3.zero, go.transform, Scenes.EnemyLayer), 0.6f, 0.6f, true);
		return go.AddComponent<T>();
	}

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

	static Pooler NewPooler(Transform at, Transform prefab)
	{
		Pooler pooler = Obj("Pooler", Vector3.zero, at).AddComponent<Pooler>();
		pooler.poolPrefab = prefab;
		return pooler;
	}

	static FishSpawner NewFishSpawner(Fish prefab)
	{
		FishSpawner spawner = Obj("Fish Spawner", new Vector3(3, -3, 0)).AddComponent<FishSpawner>();
		spawner.transform.rotation = Quaternion.Euler(0, 0, 90);
		spawner.poolPrefab = prefab.transform;
		spawner.jumpForce = 500;
		spawner.splashParticles = spawner.gameObject.AddComponent<ParticleSystem>();
		return spawner;
	}

	static ClimberPath Path(Vector3 position, params Vector3[] points)
	{
		ClimberPath path = Obj("Path", position).AddComponent<ClimberPath>();
		path.pathObjects = points.Select(p => Obj("Point", p).transform).ToList();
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
}
