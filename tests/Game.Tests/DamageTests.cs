/*
 * Covers the hero's death and restart. The cases are a projectile kill followed by a click restart
 * at the checkpoint, a shield that takes one hit, a respawn at a later checkpoint that resets its
 * section and the spawners, spikes that place the death spot, and a grabbing enemy that holds the
 * hero. Level loads Level 1 and walks the hero right. Shoot builds a gravity-free trigger
 * projectile.
 */
using UnityEngine;
using Xunit;

public class DamageTests : GameTest
{
	/// <summary>Level 1 with the hero walked right for the given seconds (which starts the run).</summary>
	static Ninja Level(float walk = 1)
	{
		Application.LoadLevel("Level 1");
		Host.SetAxis("Horizontal", 1);
		Run(walk);
		// Releasing the axis and running 0.1 s more lets the hero stop before the test continues.
		Host.SetAxis("Horizontal", 0);
		Run(0.1f);
		return Object.FindObjectOfType<Ninja>();
	}

	/// <summary>A BasicProjectile flying from a point at a velocity.</summary>
	internal static BasicProjectile Shoot(Vector3 from, Vector2 velocity)
	{
		GameObject go = new GameObject("Projectile");
		go.transform.position = from;
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// With no gravity and no force, Rigidbody2D.Step leaves the velocity unchanged. A shot 3
		// units away at -10 therefore reaches the hero in about 0.3 s, inside the 0.5 s the tests
		// run.
		body.gravityScale = 0;
		body.velocity = velocity;
		CircleCollider2D box = go.AddComponent<CircleCollider2D>();
		box.radius = 0.2f;
		box.isTrigger = true;
		BasicProjectile projectile = go.AddComponent<BasicProjectile>();
		projectile.hitSound = "";
		projectile.particles = go.AddComponent<ParticleSystem>();
		return projectile;
	}

	[Fact]
	public void AProjectileKillsTheHeroAndAClickRestartsItAtTheCheckpointWithTheTimeReset()
	{
		Ninja hero = Level();
		ScoreManager score = Camera.main.GetComponent<ScoreManager>();
		Shoot(hero.transform.position + new Vector3(3, 0, 0), new Vector2(-10, 0));
		Run(0.5f);
		Assert.True(hero.Dead);

		Vector3 deadAt = hero.transform.position;
		Host.SetAxis("Horizontal", 1);
		Run(0.3f);
		Host.SetAxis("Horizontal", 0);
		// Input while dead must not move the body.
		Assert.Equal(deadAt, hero.transform.position);
		// The clock keeps running while the hero is dead: 1 s of walking plus the waits puts it
		// past 1.
		Assert.True(score.CurrentTime > 1);

		ClickAt(deadAt);
		Assert.False(hero.Dead);
		Assert.Equal(Object.FindObjectOfType<Checkpoint>().transform.position, hero.transform.position);
		// The restart resets the time to nearly zero.
		Assert.InRange(score.CurrentTime, 0, 0.03f);
		Host.SetAxis("Horizontal", 1);
		Run(0.3f);
		// Input moves the hero again after the restart.
		Assert.True(hero.transform.position.x > 1);
	}

	[Fact]
	public void AShieldTakesOneHitAndTheNextKills()
	{
		Ninja hero = Level();
		DamageShield shield = new GameObject("Shield").AddComponent<DamageShield>();
		shield.followTarget = shield.gameObject.AddComponent<FollowTarget>();
		shield.particles = shield.gameObject.AddComponent<ParticleSystem>();
		shield.burstParticles = new GameObject("Burst").AddComponent<ParticleSystem>();
		shield.burstEmission = 20;
		Run(0.1f);

		BasicProjectile projectile = Shoot(hero.transform.position + new Vector3(3, 0, 0), new Vector2(-10, 0));
		Run(0.5f);

		Assert.False(hero.Dead);
		// burstEmission 20 is expected to emit exactly 20 burst particles when the shield takes
		// the hit.
		Assert.Equal(20, shield.burstParticles.particleCount);
		Assert.False(shield.particles.enableEmission);
		// With the shield used up, a direct second hit reports damage and kills.
		Assert.True(hero.TakeDamage(projectile.transform, true));
		Assert.True(hero.Dead);
	}

	[Fact]
	public void RespawningAtALaterCheckpointResetsItsSectionAndTheSpawnersButNotTheTime()
	{
		Application.LoadLevel("Level 1");
		// A second checkpoint at x 3, which the 1 s walk passes, so it becomes the current one.
		Checkpoint later = Scenes.CreateCheckpoint(new Vector3(3, 0.5f, 0), false);
		GameObject bridge = new GameObject("Bridge"), rubble = new GameObject("Rubble");
		CheckpointSectionResetter section = new GameObject("Section").AddComponent<CheckpointSectionResetter>();
		section.checkPoint = later;
		section.enablees = new[] { bridge };
		section.disablees = new[] { rubble };
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Host.SetAxis("Horizontal", 1);
		Run(1);
		Host.SetAxis("Horizontal", 0);
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		Enemy spawn = spawner.Spawns[0];
		bridge.SetActive(false);
		// Flipped against the section's lists so the reset can be seen to turn the bridge back on
		// and the rubble off.
		rubble.SetActive(true);
		float time = Camera.main.GetComponent<ScoreManager>().CurrentTime;

		hero.Kill();
		ClickAt(hero.transform.position);

		Assert.Equal(later, Checkpoint.currentCheckpoint);
		Assert.Equal(later.transform.position, hero.transform.position);
		// Unlike the restart in the projectile test, this respawn keeps the clock running.
		Assert.True(Camera.main.GetComponent<ScoreManager>().CurrentTime > time);
		// The spawner must be emptied, with its spawn inactive and back in the pool.
		Assert.True(spawner.NoSpawns && spawn.ReadyForPull && !spawn.gameObject.activeSelf);
		Assert.True(bridge.activeSelf && !rubble.activeSelf);
	}

	[Fact]
	public void SpikesKillTheHeroWithTheDeathSpotOneUnitBackTowardThem()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		GameObject spot = new GameObject("Death Spot");
		hero.deathSpot = spot.AddComponent<DeathSpot>();
		hero.deathSpot.followTarget = spot.AddComponent<FollowTarget>();
		hero.deathSpot.exitHole = new GameObject("Exit Hole").AddComponent<ExitHole>();
		hero.deathSpot.exitHole.transform.parent = spot.transform;
		spot.transform.parent = hero.transform;
		// The spot rides on the hero and stays hidden until the death.
		spot.SetActive(false);
		GameObject spikes = Scenes.Box(Scenes.Obj("Spikes", null, new Vector3(3, 0.2f, 0)), 1, 1, true).gameObject;
		spikes.AddComponent<Spikes>();

		Host.SetAxis("Horizontal", 1);
		Run(1);

		Assert.True(hero.Dead);
		Vector3 fromHero = spot.transform.position - hero.transform.position;
		Assert.True(spot.activeSelf);
		Assert.Equal(1, fromHero.magnitude, 0.01f);
		// The spot's offset from the hero must equal the unit direction from the hero to the
		// spikes.
		Assert.True(((spikes.transform.position - hero.transform.position).normalized - fromHero).magnitude < 0.01f);
	}

	[Fact]
	public void AGrabbingEnemyHoldsTheHeroWithInputOffUntilTheRestart()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// The grab trigger sits above the hero's feet sensor, as the mouth of an enemy.
		EnemyGrabAttack grab = Scenes.Box(Scenes.Obj("Grabber", null, new Vector3(3, 1, 0)), 1, 1, true).gameObject.AddComponent<EnemyGrabAttack>();
		grab.ninjaEater = new GameObject("Mouth").AddComponent<NinjaEater>();
		grab.ninjaEater.transform.position = new Vector3(3, 2, 0);
		InputManager input = Camera.main.GetComponent<InputManager>();

		Host.SetAxis("Horizontal", 1);
		Run(1);
		Host.SetAxis("Horizontal", 0);

		Assert.True(hero.Dead);
		Assert.Equal(hero, grab.ninjaEater.ninja);
		Assert.False(input.inputOn);
		// The hero is held at the mouth's position, (3, 2).
		Assert.Equal(grab.ninjaEater.transform.position, hero.transform.position);
		// A click anywhere restarts: the hero lives, the eater lets go and input is back on.
		ClickAt(Vector3.zero);
		Assert.False(hero.Dead);
		Assert.Null(grab.ninjaEater.ninja);
		Assert.True(input.inputOn);
	}
}
