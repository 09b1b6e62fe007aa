/*
 * Drives the hero's click attack in small scenes. The tests cover the dash to a clicked enemy, the
 * hurt and dead states, the launch after a kill in the air, bullet time, the enemy highlighter,
 * and the damage done along the dash path and by the splash. Arena builds most of the scenes from
 * a floor, the hero, a camera and copies of one enemy prefab. The world is stepped with ClickAt,
 * Run and Scenes.Frame, and every wait loop has a frame cap so a stalled attack ends the loop
 * rather than hanging the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AttackTests : GameTest
{
	[Fact]
	public void ClickingAnEnemyDashesTheHeroAtItKillsItLaunchesTheHeroAndPoolsTheEnemy()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Run(0.2f);
		Enemy enemy = Object.FindObjectOfType<Enemy>();

		ClickAt(enemy.transform.position);
		Assert.True(hero.Attacking && hero.AttackInProgress && hero.GoingForAttack);
		// closest keeps the smallest hero-to-enemy distance seen during the dash. The loop stops
		// when the attack ends or after 50 frames.
		float closest = float.MaxValue;
		for (int i = 0; i < 50 && hero.AttackInProgress; i++)
		{
			Scenes.Frame();
			closest = Mathf.Min(closest, Vector3.Distance(hero.transform.position, enemy.transform.position));
		}
		Assert.True(enemy.Dead && !enemy.gameObject.activeSelf);
		// Under 0.5 means the hero actually reached the enemy during the dash.
		Assert.True(closest < 0.5f);
		Assert.NotEmpty(Object.FindObjectsOfType<Spirit>());
		Assert.False(hero.Attacking || hero.AttackInProgress || hero.GoingForAttack);

		// Waits up to 250 frames for the dead enemy to be flagged as ready to be pulled from the
		// pool again.
		for (int i = 0; i < 250 && !enemy.ReadyForPull; i++)
			Scenes.Frame();
		Assert.True(enemy.ReadyForPull && !enemy.gameObject.activeSelf);
	}

	/// <summary>The hero at x 0 on a floor with the camera and live enemies of that hp at the given xs.</summary>
	internal static Enemy[] Arena(int hp, params float[] xs)
	{
		Scenes.CreateFloor(-10, 30);
		Scenes.CreateHero(new Vector3(0, 0.5f, 0));
		Scenes.CreateCamera();
		PatrollingEnemy prefab = Scenes.CreateEnemyPrefab();
		prefab.hp = hp;
		prefab.gameObject.AddComponent<EnemyHurtAnimation>().recoverTime = 0.2f;
		Enemy[] enemies = xs.Select(x => ((GameObject)Object.Instantiate(prefab.gameObject, new Vector3(x, 0.5f, 0), Quaternion.identity)).GetComponent<Enemy>()).ToArray();
		Run(0.1f);
		return enemies;
	}

	[Fact]
	public void AThreeHpEnemyIsHurtTwiceAndDiesOnTheThirdHit()
	{
		Enemy enemy = Arena(3, 4)[0];
		Ninja hero = Object.FindObjectOfType<Ninja>();
		var states = new System.Collections.Generic.List<Enemy.HealthState>();
		// Each of the three hits is one click, a wait for the dash to end, and a read of the
		// health state right after.
		for (int hit = 0; hit < 3; hit++)
		{
			ClickAt(enemy.transform.position);
			for (int i = 0; i < 50 && hero.AttackInProgress; i++)
				Scenes.Frame();
			states.Add(enemy.StateOfHealth);
			// The 0.5 s pause is longer than the 0.2 s recoverTime set in Arena, so the hurt from
			// one hit has passed before the next click.
			Run(0.5f);
		}
		Assert.Equal(new[] { Enemy.HealthState.hurting, Enemy.HealthState.hurting, Enemy.HealthState.dead }, states);
	}

	[Fact]
	public void AClickOnNothingDoesNothingAndNoNewAttackStartsWhileOneIsInProgress()
	{
		Enemy[] enemies = Arena(1, 6, 3);
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// Nothing stands at (-4, 3), so no attack is expected to start.
		ClickAt(new Vector3(-4, 3, 0));
		Assert.False(hero.AttackInProgress);

		ClickAt(enemies[0].transform.position);
		Scenes.Frame();
		// This click comes one frame into the dash at the first enemy; the target must not change.
		ClickAt(enemies[1].transform.position);
		Assert.Equal(enemies[0].transform, hero.AttackTarget);
		Run(1);
		Assert.True(enemies[0].Dead);
		// The second click was ignored, so this enemy is never struck, even though it stands
		// between the hero and the first target.
		Assert.Equal(Enemy.HealthState.healthy, enemies[1].StateOfHealth);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AKillInTheAirLaunchesTheHeroOnAlongItsDash(bool bulletTime)
	{
		// The theory runs with and without bullet time, so the launch must come out the same when
		// time is slowed.
		if (bulletTime)
			CreateBulletTime();
		Enemy enemy = Arena(1, 3)[0];
		// Kinematic so the raised enemy stays at (3, 3.5) instead of falling. From the hero at (0,
		// 0.5) the offset is (3, 3), which puts the dash on the 45-degree line the assert below
		// expects.
		enemy.rigidbody2D.isKinematic = true;
		enemy.transform.position = new Vector3(3, 3.5f, 0);
		Ninja hero = Object.FindObjectOfType<Ninja>();

		ClickAt(enemy.transform.position);
		for (int i = 0; i < 50 && hero.AttackInProgress; i++)
			Scenes.Frame();
		// Read as soon as the attack ends, before later steps add gravity to the velocity.
		Vector2 launch = hero.rigidbody2D.velocity;

		Assert.True(enemy.Dead);
		// Mover's post-dash launch: 20 times the dash's unit direction, up and to the right.
		Assert.True(Vector2.Distance(launch, new Vector2(1, 1).normalized * 20) < 0.5f, launch.ToString());
	}

	/// <summary>
	/// Adds a sound manager and a bullet time that acts within 3 units of the target. It names the
	/// SFX group whose pitch the bullet-time test checks.
	/// </summary>
	static void CreateBulletTime()
	{
		Scenes.CreateSoundManager();
		BulletTime bulletTime = new GameObject("Bullet Time").AddComponent<BulletTime>();
		bulletTime.soundEffectObjectName = "SFX Group";
		bulletTime.distanceForActivation = 3;
		// The curve holds 0.25 from 0 to 0.1 s, which is the slowest time scale the bullet-time
		// test expects.
		bulletTime.timeMotion = new CurveTicker { curve = new AnimationCurve(new Keyframe(0, 0.25f), new Keyframe(0.1f, 0.25f)), looping = false, allowNegativeTime = true };
	}

	[Fact]
	public void BulletTimeSlowsTimeNearTheTargetAndEndsAtNormalSpeed()
	{
		CreateBulletTime();
		Fabric.GroupComponent sfx = GameObject.Find("SFX Group").GetComponent<Fabric.GroupComponent>();
		// The enemy at x 8 is 8 units from the hero, well outside the 3-unit activation distance,
		// so time starts at normal speed.
		Enemy enemy = Arena(1, 8)[0];

		ClickAt(enemy.transform.position);
		Assert.Equal(1, Time.timeScale);
		float slowest = 1;
		// 100 frames cover the dash, the slow-down and the return to normal speed; slowest keeps
		// the lowest timeScale seen along the way.
		for (int i = 0; i < 100; i++)
		{
			Scenes.Frame();
			slowest = Mathf.Min(slowest, Time.timeScale);
		}
		Assert.True(enemy.Dead);
		Assert.Equal(0.25f, slowest, 0.01f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, sfx.Pitch);
	}

	[Fact]
	public void TheHighlighterMarksTheEnemyUnderTheCursorAndLetsGoOffIt()
	{
		Enemy enemy = Arena(1, 5, 8)[1];
		EnemyHighlighter marker = new GameObject("Highlighter").AddComponent<EnemyHighlighter>();
		marker.animator = marker.gameObject.AddComponent<Animator>();
		// The highlighter's ray is limited to the enemy layer.
		marker.rayCastLayer = 1 << Scenes.EnemyLayer;
		// The first point is 0.4 right and up of the enemy at x 8. The second is empty space at x
		// -4. The at.x > 0 test below tells the two apart.
		foreach (Vector3 at in new[] { enemy.transform.position + new Vector3(0.4f, 0.4f), new Vector3(-4, 3) })
		{
			Host.SetMousePosition(Camera.main.WorldToScreenPoint(at));
			Run(0.1f);
			bool on = at.x > 0;
			Assert.Equal(on ? enemy : null, marker.TargetEnemy);
			Assert.Equal(on, marker.animator.GetBool("Visible"));
			// The marker must sit within 0.3 of the enemy itself, not of the cursor point, which
			// is about 0.57 away (the length of (0.4, 0.4)).
			Assert.True(!on || Vector3.Distance(marker.transform.position, enemy.transform.position) < 0.3f);
		}
	}

	[Fact]
	public void TheDashHurtsTheEnemiesItPassesAndTheSplashThoseUnderItWhileActive()
	{
		// The enemy at 2.5 lies on the dash to the one at 6. The enemies at 12 and 16 are for the
		// splash check.
		Enemy[] enemies = Arena(1, 2.5f, 6, 12, 16);
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// A 1x1 trigger parented to the hero, so it moves with the dash and carries the path
		// destroyer.
		GameObject path = Scenes.Box(Scenes.Obj("Attack Path", hero.transform), 1, 1, true).gameObject;
		AttackPathEnemyDestroyer destroyer = path.AddComponent<AttackPathEnemyDestroyer>();
		destroyer.ninja = hero;
		AttackSplash splash = new GameObject("Splash").AddComponent<AttackSplash>();
		splash.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;

		ClickAt(enemies[1].transform.position);
		bool passedDead = false;
		for (int i = 0; i < 50 && hero.AttackInProgress; i++)
		{
			Scenes.Frame();
			// passedDead records any frame where the enemy at 2.5 is already dead while the target
			// at 6 still lives. Such a frame shows the path killed it on the way.
			passedDead |= destroyer.EnemyAttacked && enemies[0].Dead && !enemies[1].Dead;
		}
		Assert.True(passedDead && enemies[1].Dead);
		// Only for its lifeTime (0.1 s): moved over another enemy after it, it hurts nobody.
		splash.Activate(enemies[2].transform.position);
		Run(0.3f);
		splash.transform.position = enemies[3].transform.position;
		Run(0.5f);
		// The destroyer's EnemyAttacked flag is expected to be off again once the dash is over.
		Assert.True(enemies[2].Dead && !destroyer.EnemyAttacked);
		Assert.Equal(Enemy.HealthState.healthy, enemies[3].StateOfHealth);
	}
}
