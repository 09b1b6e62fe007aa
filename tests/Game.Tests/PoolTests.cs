using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests : GameTest
{
	[Fact]
	public void SpawnerSpawnsWhenTheHeroComesNearAndTheKilledEnemyGoesBackToThePool()
	{
		Host.RegisterScene("Far Spawner", () => Scenes.CreateLevel(80, 40));
		Application.LoadLevel("Far Spawner");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Spawner spawner = Object.FindObjectOfType<Spawner>();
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

		ClickAt(enemy.transform.position);
		Run(1);
		Assert.True(enemy.Dead);
		Assert.True(spawner.NoSpawns);
		// Back out of ninjaTooCloseDistance, so the freed slot is filled again (spawnTime 5 s).
		Host.SetAxis("Horizontal", -1);
		while (hero.transform.position.x > 37.5f)
			Scenes.Frame();
		Host.SetAxis("Horizontal", 0);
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
		Pooler first = NewPooler(box, 0, 2), far = NewPooler(box, 100, 2);
		NewPooler(box, 10, 2);
		Pooler ball = NewPooler(Host.Prefab("Ball").AddComponent<Poolable>().transform, 0, 1);
		Pool pool = new GameObject("Pool").AddComponent<Pool>();
		Scenes.Frame();

		Assert.Equal(new[] { "Box", "Ball" }, pool.GetComponentsInChildren<SubPool>().Select(s => s.name));
		Assert.Same(first.pool, far.pool);
		// 2 + buffer 1 for the first, 2 more for the pooler within distanceForConflict of it.
		Assert.Equal(5, first.pool.poolables.Count);
		Assert.Equal(2, ball.pool.poolables.Count);

		Poolable[] pulled = Enumerable.Range(0, 6).Select(i => first.SpawnFromPool()).ToArray();
		Assert.Equal(6, pulled.Distinct().Count());
		Assert.Contains("New Box created for pool.", Host.Log);
		pulled[2].ResetForPool();
		Assert.Same(pulled[2], far.SpawnFromPool());
		Assert.Equal(new Vector3(100, 0, 0), pulled[2].transform.position);
		Assert.Equal(6, first.pool.transform.childCount);
	}

	[Fact]
	public void PoolTopsUpTheSpiritSubPoolOfNestedPoolersWithoutDuplicates()
	{
		Application.LoadLevel("Level 1");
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
			Scenes.CreateLevel(80, 30);
			Spawner s = Object.FindObjectOfType<Spawner>();
			s.spawnTime = 1;
			s.spawnAtStart = false;
			s.maxSpawns = 2;
			s.activationDistance = 10;
			GameObject area = new GameObject("Control Area");
			area.transform.parent = s.transform;
			area.transform.position = new Vector3(6, 1, 0);
			area.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
			area.collider2D.isTrigger = true;
			area.AddComponent<SpawnerControlArea>();
		});
		Application.LoadLevel("Control Area");
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		Run(2);
		Assert.True(spawner.NoSpawns);

		Host.SetAxis("Horizontal", 1);
		while (!spawner.GetComponentInChildren<SpawnerControlArea>().Occupied)
			Scenes.Frame();
		Host.SetAxis("Horizontal", 0);
		Run(0.9f);
		Assert.True(spawner.NoSpawns);
		Run(0.2f);
		Assert.Single(spawner.Spawns);
		Run(4);
		Assert.Equal(2, spawner.Spawns.Count);
		Enemy killed = spawner.Spawns[0];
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
		Assert.Equal(new[] { false, false, false, false, true, false, false, false, false, true }, Enumerable.Range(0, 10).Select(i => timer.FixedTick()));
		Assert.True(atStart.FixedTick());
		Assert.False(atStart.FixedTick());
	}

	static Pooler NewPooler(Transform prefab, float x, int minimum)
	{
		Pooler pooler = new GameObject("Pooler").AddComponent<Pooler>();
		pooler.transform.position = new Vector3(x, 0, 0);
		pooler.poolPrefab = prefab;
		pooler.minimumObjects = minimum;
		return pooler;
	}
}
