/*
 * Tests power-ups brought into a level. Own adds a PowerUpManager with the given prefabs and
 * amounts, and registers a level scene with one hidden symbol per prefab. Prefab and ShieldPrefab
 * build power-up prefabs, each with a FollowTarget. The tests check that a first load of the level
 * spends one of each owned power-up and that reloading the same level spends none. A load that
 * goes through the map spends again. They also check what the shield, running shoes and levitation
 * do to the hero.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PowerUpTests : GameTest
{
	/// <summary>
	/// The kept manager owning the prefabs (activated), after its first frame, and scene 3
	/// "Power-Up Level": Level 1 without enemies plus the symbol row with one hidden symbol per prefab.
	/// </summary>
	static void Own(params (Transform prefab, int amount)[] owned)
	{
		new GameObject("Power-Up Manager").AddComponent<PowerUpManager>().ownedPowerUps = owned
			.Select(o => new OwnedPowerUp { powerUpPrefab = o.prefab, amountOwned = o.amount, activated = true }).ToArray();
		Host.RegisterScene("Power-Up Level", () =>
		{
			Scenes.CreateLevel(30);
			PowerUpSymbols symbols = new GameObject("Power-Up Symbols").AddComponent<PowerUpSymbols>();
			symbols.powerUpSymbols = owned.Select(o =>
			{
				GameObject go = Scenes.Obj("Symbol", symbols.transform);
				go.SetActive(false);
				PowerUpSymbol symbol = go.AddComponent<PowerUpSymbol>();
				symbol.powerUpPrefab = o.prefab;
				symbol.textMesh = go.AddComponent<TextMesh>();
				return symbol;
			}).ToArray();
		});
		// One frame lets the manager start before any level is loaded.
		Scenes.Frame();
	}

	static Transform Prefab<T>(string name, Action<T> setup) where T : Component
	{
		GameObject go = Host.Prefab(name);
		// Every power-up prefab gets a FollowTarget before setup configures its component T.
		go.AddComponent<FollowTarget>();
		setup(go.AddComponent<T>());
		return go.transform;
	}

	static Transform ShieldPrefab()
	{
		return Prefab<Shield>("Shield", shield =>
		{
			// A kinematic body with a trigger circle of radius 1 lets the shield detect hits
			// without colliding physically.
			shield.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			CircleCollider2D circle = shield.gameObject.AddComponent<CircleCollider2D>();
			circle.radius = 1;
			circle.isTrigger = true;
			shield.particles = shield.burstParticles = shield.gameObject.AddComponent<ParticleSystem>();
			shield.pushForce = 5;
			shield.slowDown = 0.9f;
			shield.forceTime = 0.5f;
			shield.downForceFactor = 1;
		});
	}

	[Fact]
	public void AnOwnedShieldComesIntoTheLevelAndTakesTheFirstProjectile()
	{
		Own((ShieldPrefab(), 1));
		Application.LoadLevel("Power-Up Level");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Shield shield = Object.FindObjectOfType<Shield>();
		Run(1);
		// The symbol shows 1, the amount owned as the level began, while the saved count has
		// already dropped to 0.
		Assert.Equal("1", Object.FindObjectOfType<PowerUpSymbol>().textMesh.text);
		ReloadPrefs();
		Assert.Equal(0, PlayerPrefs.GetInt("PowerUp Shield Amount", -1));

		float x = hero.transform.position.x;
		// The first shot, fired from 3 units right, is absorbed: the hero lives, the shield's
		// collider turns off, and the hero is pushed left by more than 0.2.
		DamageTests.Shoot(hero.transform.position + Vector3.right * 3, new Vector2(-10, 0));
		Run(0.5f);
		Assert.False(hero.Dead);
		Assert.False(shield.collider2D.enabled);
		Assert.True(hero.transform.position.x < x - 0.2f);

		// With the shield used up, the second shot kills.
		DamageTests.Shoot(hero.transform.position + Vector3.right * 3, new Vector2(-10, 0));
		Run(0.5f);
		Assert.True(hero.Dead);
	}

	[Fact]
	public void OnlyTheFirstLoadOfALevelUsesAPowerUp()
	{
		Transform prefab = ShieldPrefab();
		Own((prefab, 2));
		Application.LoadLevel("Power-Up Level");
		Run(1);
		Assert.Equal("2", Object.FindObjectOfType<PowerUpSymbol>().textMesh.text);

		// A direct reload of the same level is not a first load, so nothing is spent or shown.
		// Going through the map makes the next load a first load again.
		Application.LoadLevel("Power-Up Level");
		Run(1);
		Assert.False(PowerUpManager.FirstLevelLoad);
		Assert.Null(Object.FindObjectOfType<Shield>());
		Assert.Null(Object.FindObjectOfType<PowerUpSymbol>());
		Assert.Equal(1, PowerUpManager.PowerUpAmount(prefab));

		Application.LoadLevel("Map");
		Application.LoadLevel("Power-Up Level");
		Assert.NotNull(Object.FindObjectOfType<Shield>());
		Assert.Equal(0, PowerUpManager.PowerUpAmount(prefab));

		// That shield takes a laser's touch and pushes the hero back along the beam's up; the next touch kills.
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Shield shield = Object.FindObjectOfType<Shield>();
		// A 3 by 0.2 box turned 90° stands 3 units right of the hero as an upright beam.
		GameObject laser = Scenes.Box(Scenes.Obj("Laser", null, hero.transform.position + new Vector3(3, 0, 0)), 3, 0.2f, true).gameObject;
		laser.transform.rotation = Quaternion.Euler(0, 0, 90);
		laser.AddComponent<Laser>();
		Host.SetAxis("Horizontal", 1);
		// Walk right until the shield's collider turns off, marking its one use, or until the hero
		// dies.
		while (shield.collider2D.enabled && !hero.Dead)
			Scenes.Frame();
		Host.SetAxis("Horizontal", 0);
		float x = hero.transform.position.x;
		Run(0.2f);
		Assert.False(hero.Dead);
		Assert.True(hero.transform.position.x < x - 0.2f);
		Host.SetAxis("Horizontal", 1);
		Run(1.5f);
		Assert.True(hero.Dead);
	}

	[Fact]
	public void RunningShoesSpeedTheHeroUpAndLevitationSlowsItsFall()
	{
		Own((Prefab<RunningShoes>("Running Shoes", shoes =>
		{
			shoes.speedMultiplier = 1.5f;
			shoes.firstBurstParticles = shoes.secondBurstParticles = shoes.gameObject.AddComponent<ParticleSystem>();
		}), 1), (Prefab<Levitation>("Levitation", wings =>
		{
			wings.activationTime = wings.attackActivationTime = 0.1f;
			wings.lerpSpeed = 50;
			wings.targetSpeed = -1;
			wings.wingsAnimator = wings.gameObject.AddComponent<Animator>();
		}), 1));
		Application.LoadLevel("Power-Up Level");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Run(1);
		// speedMultiplier 1.5 gives a walkMaxSpeed of 7.5, so the base speed is 5.
		Assert.Equal(7.5f, hero.GetComponent<Mover>().walkMaxSpeed);
		Vector3[] symbols = Object.FindObjectsOfType<PowerUpSymbol>().Select(s => s.transform.position).OrderBy(p => p.x).ToArray();
		Assert.Equal(2, symbols.Length);
		// The two symbols sit one unit apart in a row.
		Assert.Equal(1, symbols[1].x - symbols[0].x, 3);

		hero.transform.position = new Vector3(0, 10, 0);
		Run(1);
		// Set to targetSpeed each step, then one step of gravity.
		Assert.InRange(hero.rigidbody2D.velocity.y, -1.2f, -1);
		Assert.InRange(hero.transform.position.y, 8, 9.9f);
	}
}
