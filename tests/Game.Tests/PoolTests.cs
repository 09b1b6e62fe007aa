/*
 * Tests object pooling and spawners. Pool builds one SubPool per prefab from the scene's Poolers.
 * A Pooler spawns by pulling a Poolable from its sub-pool, and a killed or reset object goes back
 * to it. Spawner and its subclasses decide when to pull, from the hero's distance, a control area,
 * a trigger, a timer or an animation event. The static imports let helpers such as Obj, Box, Path
 * and CreateEnemy be called without a class name. The helpers at the end build poolers at given
 * positions and an AnimatorSpawner under its animated parent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static EnemyTests;
using static Scenes;

public class PoolTests : GameTest
{
	[Fact]
	public void SpawnerSpawnsWhenTheHeroComesNearAndTheKilledEnemyGoesBackToThePool()
	{
		Host.RegisterScene("Far Spawner", () => Scenes.CreateLevel(80, 40));
		Application.LoadLevel("Far Spawner");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		// The enemy later appears at x 40 to 40.3. With activation distance 8, the hero at x 31.9
		// is still out of range, and a tenth of a second more walking brings it in.
		spawner.activationDistance = 8;
		Run(1);
		Host.SetAxis("Horizontal", 1);
		while (hero.transform.position.x < 31.9f)
			Scenes.Frame();
		Assert.True(spawner.NoSpawns);
		Run(0.1f);
		Host.SetAxis("Horizontal", 0);
		Enemy enemy = spawner.Spawns.Single();
		Assert.True(enemy.gameObject.activeSelf);
		Assert.InRange(enemy.transform.position.x, 40, 40.3f);

		// Clicking the enemy kills it, and a dead enemy no longer counts among the spawns.
		ClickAt(enemy.transform.position);
		Run(1);
		Assert.True(enemy.Dead);
		Assert.True(spawner.NoSpawns);
		// Back out of ninjaTooCloseDistance, so the freed slot is filled again (spawnTime 5 s).
		Host.SetAxis("Horizontal", -1);
		while (hero.transform.position.x > 37.5f)
			Scenes.Frame();
		Host.SetAxis("Horizontal", 0);
		// Within 3.5 s the dead enemy has been switched off and parented back under the pool,
		// ready to pull. Another 1.5 s lets the spawner pull that same object again.
		Run(3.5f);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.True(enemy.ReadyForPull);
		Assert.Equal(spawner.pool.transform, enemy.transform.parent);
		Run(1.5f);
		Assert.Same(enemy, spawner.Spawns.Single());
	}

	[Fact]
	public void PoolMakesOneSubPoolPerPrefabWithExtrasForNearPoolersAndGrowsWhenEmpty()
	{
		Transform box = Host.Prefab("Box").AddComponent<Poolable>().transform;
		// Three Box poolers at x 0, 100 and 10, each wanting 2, and one Ball pooler wanting 1.
		Pooler first = NewPooler(box, 0, 2), far = NewPooler(box, 100, 2);
		NewPooler(box, 10, 2);
		Pooler ball = NewPooler(Host.Prefab("Ball").AddComponent<Poolable>().transform, 0, 1);
		Pool pool = new GameObject("Pool").AddComponent<Pool>();
		Scenes.Frame();

		// Sub-pools follow the order in which prefabs first appear, and poolers of one prefab
		// share a sub-pool.
		Assert.Equal(new[] { "Box", "Ball" }, pool.GetComponentsInChildren<SubPool>().Select(s => s.name));
		Assert.Same(first.pool, far.pool);
		// 2 + buffer 1 for the first, 2 more for the pooler within distanceForConflict of it.
		Assert.Equal(5, first.pool.poolables.Count);
		// The Ball pooler's 2 is its minimum of 1 plus a buffer of 1.
		Assert.Equal(2, ball.pool.poolables.Count);

		// Six pulls from a pool of five are all different objects, so the pool made a sixth Box
		// and logged it.
		Poolable[] pulled = Enumerable.Range(0, 6).Select(i => first.SpawnFromPool()).ToArray();
		Assert.Equal(6, pulled.Distinct().Count());
		Assert.Contains("New Box created for pool.", Host.Log);
		// An object reset for the pool is the next one pulled, even by another pooler sharing the
		// sub-pool. It is placed at that pooler's position, x 100.
		pulled[2].ResetForPool();
		Assert.Same(pulled[2], far.SpawnFromPool());
		Assert.Equal(new Vector3(100, 0, 0), pulled[2].transform.position);
		// The sub-pool has six children, counting the Box made on demand.
		Assert.Equal(6, first.pool.transform.childCount);
	}

	[Fact]
	public void PoolTopsUpTheSpiritSubPoolOfNestedPoolersWithoutDuplicates()
	{
		Application.LoadLevel("Level 1");
		// In Level 1 the Spirit sub-pool holds 10 objects with none listed twice, and every
		// PatrollingEnemy's spiritPooler draws from that sub-pool.
		SubPool spirits = Pool.GetPool().transform.Find("Spirit").GetComponent<SubPool>();
		Assert.Equal(10, spirits.transform.childCount);
		Assert.Equal(10, spirits.poolables.Distinct().Count());
		Assert.Equal(10, spirits.poolables.Count);
		Assert.All(Pool.GetPool().GetComponentsInChildren<PatrollingEnemy>(true), e => Assert.Same(spirits, e.spiritPooler.pool));
	}

	[Fact]
	public void SpawnerWaitsSpawnTimeForTheHeroInItsControlAreaAndKeepsToMaxSpawns()
	{
		Host.RegisterScene("Control Area", () =>
		{
			// The spawner has spawnTime 1, no spawn at start and at most 2 spawns. Its 4 by 4
			// control area sits at x 6, y 1.
			Scenes.CreateLevel(80, 30);
			Spawner s = Object.FindObjectOfType<Spawner>();
			s.spawnTime = 1;
			s.spawnAtStart = false;
			s.maxSpawns = 2;
			s.activationDistance = 10;
			GameObject area = Box(Obj("Control Area", s.transform), 4, 4, true).gameObject;
			area.transform.position = new Vector3(6, 1, 0);
			area.AddComponent<SpawnerControlArea>();
		});
		Application.LoadLevel("Control Area");
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		// Two seconds pass with the hero outside the area, and nothing spawns.
		Run(2);
		Assert.True(spawner.NoSpawns);

		Host.SetAxis("Horizontal", 1);
		while (!spawner.GetComponentInChildren<SpawnerControlArea>().Occupied)
			Scenes.Frame();
		Host.SetAxis("Horizontal", 0);
		// The first spawn comes spawnTime after the hero enters: none at 0.9 s, one at 1.1 s. A
		// second one follows, and the count then stays at maxSpawns 2.
		Run(0.9f);
		Assert.True(spawner.NoSpawns);
		Run(0.2f);
		Assert.Single(spawner.Spawns);
		Run(4);
		Assert.Equal(2, spawner.Spawns.Count);
		Enemy killed = spawner.Spawns[0];
		// The hurt enemy leaves the list within 0.2 s, and within a second a different object
		// fills the slot.
		killed.Hurt(0.1f);
		Run(0.2f);
		Assert.Single(spawner.Spawns);
		Run(1);
		Assert.Equal(2, spawner.Spawns.Count);
		Assert.DoesNotContain(killed, spawner.Spawns);
	}

	[Fact]
	public void TimerFiresEachDurationAndAtOnceWhenToldToFireAtStart()
	{
		Timer timer = new Timer(0.1f, false), atStart = new Timer(1, true);
		// Timer 0.1 fires on the 5th and 10th FixedTick, which fits a fixed step of 0.02 s: 5 ×
		// 0.02 = 0.1. Timer 1 with fireAtStart fires on its first tick and not on the next.
		Assert.Equal(new[] { false, false, false, false, true, false, false, false, false, true }, Enumerable.Range(0, 10).Select(i => timer.FixedTick()));
		Assert.True(atStart.FixedTick());
		Assert.False(atStart.FixedTick());
	}

	[Fact]
	public void EachSpecialisedSpawnerSetsUpItsSpawnAndTriggersAndAnimationEventsSpawnToo()
	{
		Scenes.CreateFloor(-10, 60);
		Scenes.CreateHero(new Vector3(0, 0.5f, 0));
		Scenes.CreateCamera();
		Flower flower = CreateEnemy<Flower>(Host.Prefab("Flower"));
		flower.neck = Obj("Neck", flower.transform).transform;
		// Each flower gets interval 7 and distance 3, and is parented to the branch. Its neck ends
		// at 300° after the rotator was set to 30°.
		FlowerSpawner flowers = At<FlowerSpawner>(new Vector3(5, 0.5f, 0), flower);
		flowers.neckRotator = Obj("Rotator").transform;
		flowers.neckRotator.rotation = Quaternion.Euler(0, 0, 30);
		flowers.parentObject = Obj("Branch", null, new Vector3(5, 3, 0)).transform;
		flowers.shootInterval = 7;
		flowers.shootDistance = 3;
		// The trigger sits at the hero's start. After the first frame the flowers have spawned and
		// the trigger's collider is off.
		SpawnerTrigger trigger = Obj("Trigger", null, new Vector3(0, 0.9f, 0)).AddComponent<SpawnerTrigger>();
		Box(trigger.gameObject, 0.2f, 0.2f, true);
		trigger.spawners = new Spawner[] { flowers };

		Bird bird = CreateEnemy<Bird>(Host.Prefab("Bird"));
		bird.model = Obj("Model", bird.transform).transform;
		bird.head = Obj("Head", bird.model).transform;
		// The bird is given the spawner's movement-point list itself, not a copy, and a shoot
		// interval of -1.
		BirdSpawner birds = At<BirdSpawner>(new Vector3(-5, 3, 0), bird);
		birds.movementPoints.Add(Obj("Point", null, new Vector3(-5, 8, 0)).AddComponent<BirdTargetPoint>());
		PatrollingEnemy walker = Scenes.CreateEnemyPrefab();
		// The pipe's walker walks through a Mover and comes out through its PipeIntro.
		PatrollingEnemy piped = Scenes.CreateEnemyPrefab();
		GameObject feet = Box(Obj("Floor Detector", piped.transform, new Vector3(0, -0.5f, 0)), 0.3f, 0.1f, true).gameObject;
		piped.gameObject.AddComponent<Mover>().floorDetector = feet.AddComponent<FloorDetector>();
		piped.gameObject.AddComponent<PipeIntro>().rotateBottomToVelocity = piped.gameObject.AddComponent<RotateBottomToVelocity>();
		SpecialSpawner pipe = Animated<SpecialSpawner>(new Vector3(-8, 0.5f, 0), piped);
		// Turning the pipe's parent 180° about y sends its walker out facing left. pipeForce 500
		// gives it an upward speed above 5.
		pipe.transform.parent.rotation = Quaternion.Euler(0, 180, 0);
		pipe.pipeForce = 500;
		ClimberSpawner climbers = Animated<ClimberSpawner>(new Vector3(-3, 6, 0), CreateEnemy<Climber>(Host.Prefab("Climber")));
		climbers.path = Path(new Vector3(-3, 6, 0), new Vector3(-1, 6, 0), new Vector3(-3, 8, 0));
		climbers.invertX = true;
		ControlAreaShareSpawner shared = At<ControlAreaShareSpawner>(new Vector3(50, 0.5f, 0), walker);
		// The shared spawner stands at x 50, but its area at x 1 holds the hero, so it spawns a
		// frame later.
		shared.areas = new[] { Box(Obj("Area", null, new Vector3(1, 0.5f, 0)), 4, 2, true).gameObject.AddComponent<SpawnerControlArea>() };
		CollectableSpiritSpawner spirits = At<CollectableSpiritSpawner>(new Vector3(10, 0, 0), Host.Prefab("Large Spirit").AddComponent<CollectableSpirit>());
		spirits.spawnPositions = new List<Vector3> { new Vector3(2, 2, 0), new Vector3(20, 10, 0) };
		Scenes.CreatePool();

		Scenes.Frame();
		Assert.Equal(2, flowers.Spawns.Count);
		Assert.False(trigger.collider2D.enabled);
		Assert.All(flowers.Spawns.Cast<Flower>(), f =>
		{
			Assert.Equal(300, f.neck.eulerAngles.z, 2);
			Assert.Equal(new[] { 7f, 3 }, new[] { f.shootInterval, f.shootDistance });
			Assert.Same(flowers.parentObject, f.transform.parent);
		});
		Bird spawnedBird = (Bird)birds.Spawns.Single();
		Assert.Same(birds.movementPoints, spawnedBird.movementPoints);
		Assert.Equal(-1, spawnedBird.shootInterval);
		Assert.False(spirits.enabled);
		Assert.True(pipe.animator.IsTriggerSet("Spawn At Start"));
		// Animator spawners spawn nothing on their own. They set Spawning and wait for the
		// SpawnEvent, which the test calls in place of the animation.
		foreach (AnimatorSpawner spawner in new AnimatorSpawner[] { pipe, climbers })
		{
			Assert.True(spawner.NoSpawns && spawner.animator.GetBool("Spawning"));
			spawner.transform.parent.GetComponentInChildren<SpawnEvent>().Spawn();
		}
		Enemy fromPipe = pipe.Spawns.Single();
		// During the pipe intro the walker is scaled to 0.7, 0.9, 1, and its collider, Mover and
		// floor detector are off. Afterwards the scale is back to one and all three are on.
		void AssertIntro(bool running)
		{
			Assert.Equal(running ? new Vector3(0.7f, 0.9f, 1) : Vector3.one, fromPipe.transform.localScale);
			Assert.Equal(!running, fromPipe.collider2D.enabled && fromPipe.GetComponent<Mover>().enabled && fromPipe.transform.Find("Floor Detector").gameObject.activeSelf);
		}
		AssertIntro(true);
		Scenes.Frame();
		Assert.Single(shared.Spawns);
		Assert.True(fromPipe.transform.right.x < 0 && fromPipe.rigidbody2D.velocity.y > 5);
		Run(0.48f);
		AssertIntro(false);
		Assert.True(Vector3.Distance(climbers.Spawns.Single().transform.position, new Vector3(-4, 6, 0)) < 0.01f);
		Assert.True(Vector3.Distance(spawnedBird.transform.position, new Vector3(-5, 4.5f, 0)) < 0.01f);
		// After a further half second the score manager reports the large spirit found. Only the
		// second spirit, placed at 20, 10, is still ready for pull.
		Run(0.5f);
		Assert.True(Camera.main.GetComponent<ScoreManager>().IsLargeSpiritFound);
		Assert.Equal(new[] { true, false }, spirits.pool.poolables.Select(p => p.ReadyForPull));
		Assert.Equal(new Vector3(20, 10, 0), spirits.pool.poolables[1].transform.position);

		// After landing and a checkpoint reset the pipe's walker comes out again through its intro.
		Run(1.5f);
		pipe.ResetForCheckpoint();
		pipe.transform.parent.GetComponentInChildren<SpawnEvent>().Spawn();
		// The same pooled walker comes back through a second intro, with RotateBottomToVelocity
		// enabled again.
		Assert.Same(fromPipe, pipe.Spawns.Single());
		AssertIntro(true);
		Assert.True(fromPipe.GetComponent<RotateBottomToVelocity>().enabled);
		Run(0.5f);
		AssertIntro(false);
	}

	static Pooler NewPooler(Transform prefab, float x, int minimum)
	{
		Pooler pooler = Obj("Pooler", null, new Vector3(x, 0, 0)).AddComponent<Pooler>();
		pooler.poolPrefab = prefab;
		pooler.minimumObjects = minimum;
		return pooler;
	}

	/// <summary>
	/// Creates a T named after its type at localPosition under parent and gives it the prefab to
	/// pool.
	/// </summary>
	static T At<T>(Vector3 localPosition, Component prefab, Transform parent = null) where T : Pooler
	{
		T spawner = Obj(typeof(T).Name, parent, localPosition).AddComponent<T>();
		spawner.poolPrefab = prefab.transform;
		return spawner;
	}

	/// <summary>An animator spawner under a parent holding the Animator and the SpawnEvent its animation calls.</summary>
	static T Animated<T>(Vector3 position, Component prefab) where T : AnimatorSpawner
	{
		GameObject parent = Obj("Spawn Animation", null, position);
		parent.AddComponent<Animator>();
		Obj("Spawn Event", parent.transform).AddComponent<SpawnEvent>();
		return At<T>(Vector3.zero, prefab, parent.transform);
	}
}
