using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
	[Fact]
	public void HoldingRightWalksTheHeroAlongTheFloorAndReleasingStopsIt()
	{
		Application.LoadLevel("Level 1");
		Ninja hero = Object.FindObjectOfType<Ninja>();
		Run(0.5f);
		Vector3 start = hero.transform.position;

		Host.SetAxis("Horizontal", 1);
		Run(1);
		Vector3 walked = hero.transform.position;
		Host.SetAxis("Horizontal", 0);
		Run(0.5f);

		Assert.InRange(walked.x - start.x, 4f, 5.5f);
		Assert.InRange(walked.y, start.y - 0.05f, start.y + 0.05f);
		Assert.InRange(hero.transform.position.x - walked.x, 0f, 0.2f);
	}
}
