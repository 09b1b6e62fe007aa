/*
 * Exercises hero movement by setting the Horizontal axis, running game time and checking
 * positions, velocities and the Mover's ground state. Hero builds a camera and a hero for scenes
 * assembled inside a test; the first test uses Level 1 instead. The tests cover walking and
 * stopping, landing on a ramp, a moving platform, a conveyor belt, a turning cog reached two ways,
 * and the camera's triggers.
 */
using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
	[Fact]
	public void HoldingRightWalksTheHeroAlongTheFloorAndReleasingStopsIt()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		// Half a second lets the hero settle on the floor before the start is recorded.
		Run(0.5f);
		Vector3 start = hero.transform.position;

		Host.SetAxis("Horizontal", 1);
		Run(1);
		Vector3 walked = hero.transform.position;
		Host.SetAxis("Horizontal", 0);
		Run(0.5f);

		// One second of walking covers 4 to 5.5 units on level ground, and after release the hero
		// slides at most 0.2 further.
		Assert.InRange(walked.x - start.x, 4f, 5.5f);
		Assert.InRange(walked.y, start.y - 0.05f, start.y + 0.05f);
		Assert.InRange(hero.transform.position.x - walked.x, 0f, 0.2f);
	}

	/// <summary>The camera with the game's InputManager and the hero standing at x 0 on a floor topped at y 0.</summary>
	static Ninja Hero()
	{
		Scenes.CreateCamera();
		return Scenes.CreateHero(new Vector3(0, 0.5f, 0));
	}

	[Fact]
	public void WalkingOffAnEdgeFallsLandsOnceAndWalksAlongTheSlope()
	{
		Scenes.CreateFloor(-10, 2);
		// A ramp rising 20 degrees to the right, below and right of the floor's edge.
		BoxCollider2D ramp = Scenes.CreateFloor(-10, 10, -0.5f);
		ramp.transform.position = new Vector3(6, -4, 0);
		ramp.transform.rotation = Quaternion.Euler(0, 0, 20);
		Ninja hero = Hero();
		Mover mover = hero.GetComponent<Mover>();
		Run(0.2f);

		Host.SetAxis("Horizontal", 1);
		int landings = 0;
		float lowest = 0;
		// Frames are stepped one at a time so that Landed is counted on every frame and the lowest
		// point is recorded.
		for (int i = 0; i < 100; i++)
		{
			Scenes.Frame();
			landings += mover.Landed ? 1 : 0;
			lowest = Mathf.Min(lowest, hero.transform.position.y);
		}
		Vector2 up = hero.rigidbody2D.velocity;
		Host.SetAxis("Horizontal", -1);
		Run(0.1f);
		Vector2 down = hero.rigidbody2D.velocity;

		// There is exactly one landing. Walking right follows the 20-degree ramp at a speed of
		// about 5. Walking left points down it at about -160 degrees, which is 180 - 20 taken
		// below the horizontal.
		Assert.Equal(1, landings);
		Assert.True(lowest < -2 && hero.transform.position.y > lowest + 0.5f && mover.Grounded);
		Assert.InRange(Mathf.Atan2(up.y, up.x) * Mathf.Rad2Deg, 18f, 22f);
		Assert.InRange(Mathf.Atan2(down.y, down.x) * Mathf.Rad2Deg, -162f, -158f);
		Assert.InRange(up.magnitude, 4.9f, 5.1f);
	}

	[Fact]
	public void AMovingPlatformTurnsOnEachAxisAndCarriesTheHero()
	{
		BoxCollider2D floor = Scenes.CreateFloor(-2, 2);
		MovingPlatform platform = floor.gameObject.AddComponent<MovingPlatform>();
		platform.moveXAmount = 2;
		platform.moveXSpeed = 2;
		platform.moveYAmount = 0.5f;
		platform.moveYSpeed = 1;
		Ninja hero = Hero();
		Vector3 start = floor.transform.position, heroStart = hero.transform.position;

		Vector3 min = start, max = start;
		// In 170 frames the platform reaches both ends on each axis: about ±2 in x and ±0.5 in y
		// around its start.
		for (int i = 0; i < 170; i++)
		{
			Scenes.Frame();
			min = Vector3.Min(min, floor.transform.position);
			max = Vector3.Max(max, floor.transform.position);
		}

		Assert.InRange(max.x - start.x, 1.95f, 2.1f);
		Assert.InRange(max.y - start.y, 0.45f, 0.6f);
		Assert.InRange(min.x - start.x, -2.1f, -1.95f);
		Assert.InRange(min.y - start.y, -0.6f, -0.45f);
		Vector3 moved = floor.transform.position - start;
		// The hero's offset from the platform stays within 0.1 of where it began, so the platform
		// is carrying it.
		Assert.InRange(hero.transform.position.x - heroStart.x - moved.x, -0.1f, 0.1f);
		Assert.True(hero.GetComponent<Mover>().Grounded);
	}

	[Fact]
	public void AConveyorBeltCarriesTheHeroStandingOnIt()
	{
		BoxCollider2D belt = Scenes.CreateFloor(-5, 5);
		// The kinematic belt stays at x 0, while the hero standing on it at speed 2 ends near x 2
		// after 1 s.
		belt.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		belt.gameObject.AddComponent<ConveyorBelt>().speed = 2;
		Ninja hero = Hero();
		Run(1);

		Assert.InRange(hero.transform.position.x, 1.8f, 2.1f);
		Assert.InRange(belt.transform.position.x, -0.01f, 0.01f);
	}

	/// <summary>A cog of radius 1 at the origin turning 90 degrees a second; the hero drops onto it.</summary>
	[Theory, InlineData(true), InlineData(false)]
	public void AHeroOnACogIsCarriedRoundAndWalksOffItsUnderside(bool throughTrigger)
	{
		Roller cog = new GameObject("Cog").AddComponent<Roller>();
		cog.rotation = new Vector3(0, 0, 90);
		// Floor teeth stop the hero on its feet sensor, so only the trigger can catch it; others it touches.
		GameObject teeth = Scenes.Obj("Teeth", cog.transform, Vector3.zero, throughTrigger ? Scenes.FloorLayer : 0);
		teeth.AddComponent<CircleCollider2D>().radius = 1;
		Ninja hero = Hero();
		// The hero starts at y 1.7, above the cog's radius of 1, so it drops onto the cog.
		hero.transform.position = new Vector3(0, 1.7f, 0);
		if (throughTrigger)
		{
			GameObject trigger = Scenes.Obj("Cog Trigger", hero.transform);
			trigger.AddComponent<CircleCollider2D>().radius = 0.6f;
			trigger.collider2D.isTrigger = true;
			trigger.AddComponent<CogTrigger>();
		}
		else
			hero.gameObject.AddComponent<CogCollisions>();
		Mover mover = hero.GetComponent<Mover>();
		// At 90 degrees a second, one second carries the hero about a quarter turn around the
		// origin. Its x decreases because the cog turns by positive z.
		Run(0.3f);
		Vector3 from = hero.transform.position;
		Run(1);

		Assert.Equal(cog.transform, mover.RotatingPlatform);
		Assert.InRange(Vector3.Angle(from, hero.transform.position), 85f, 95f);
		Assert.True(hero.transform.position.x < from.x);
		// After 0.8 s more the hero is on the underside. Walking right takes it off, which clears
		// RotatingPlatform, and the camera keeps it low in the view.
		Run(0.8f);
		Host.SetAxis("Horizontal", 1);
		Run(0.5f);
		Assert.Null(mover.RotatingPlatform);
		Assert.True(hero.transform.position.y < -2.5f);
		Assert.InRange(Camera.main.WorldToViewportPoint(hero.transform.position).y, 0.1f, 0.5f);
	}

	static T Zone<T>(float x, float width) where T : Component
	{
		// Each zone is 4 tall and centered at y 1, so the walking hero passes through it.
		return Scenes.Box(Scenes.Obj(typeof(T).Name, null, new Vector3(x, 1, 0)), width, 4, true).gameObject.AddComponent<T>();
	}

	[Fact]
	public void TheCameraFollowsTheHeroAndItsTriggersChangeItsHeightTargetAndSize()
	{
		Scenes.CreateFloor(-10, 40);
		Scenes.CreateExit(new Vector3(50, 0, 0));
		Ninja hero = Hero();
		Zone<CameraHeightModifier>(4, 1).cameraYOffset = 4;
		CameraHorizontalFollowPoint point = Zone<CameraHorizontalFollowPoint>(11, 6);
		point.followObject = new GameObject("Follow Point").transform;
		point.followObject.position = new Vector3(12, 0, 0);
		CameraSizeChanger size = Zone<CameraSizeChanger>(20, 1);
		size.targetSize = 8;
		size.lerpSpeed = 5;
		Transform camera = Camera.main.transform, pause = Object.FindObjectOfType<PauseButton>().transform;
		Host.SetAxis("Horizontal", 1);
		for (int i = 1; i <= 300; i++)
		{
			Scenes.Frame();
			Vector3 h = hero.transform.position, c = camera.position;
			// At frame 30 the camera is on the hero, 2 above it. By frame 70 the height modifier
			// at x 4 has raised that offset to 4.
			if (i == 30)
				Assert.True(Mathf.Abs(c.x - h.x) < 0.15f && Mathf.Abs(c.y - h.y - 2) < 0.05f);
			if (i == 70)
				Assert.Equal(h.y + 4, c.y, 0.05f);
			// Short of the follow point the camera holds on it, past it on the hero again.
			if (i == 100)
				Assert.InRange(c.x - h.x, 1f, 2f);
			// By frame 150 the hero is past the follow point at x 12, and the camera is centered
			// on the hero again.
			if (i == 150)
				Assert.InRange(c.x - h.x, -0.2f, 0.2f);
		}
		Assert.Equal(8, Camera.main.orthographicSize);
		Assert.False(size.enabled);
		Assert.Equal(1.6f, pause.localScale.x, 0.01f);
	}
}
