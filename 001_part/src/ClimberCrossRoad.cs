using UnityEngine;

/// <summary>
/// Junction trigger: a Climber or ClimberPathMover entering it embarks on primaryPath, whose first
/// point should lie at the junction.
/// </summary>
public class ClimberCrossRoad : MonoBehaviour
{
	public ClimberPath primaryPath;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!primaryPath)
			return;

		Climber climber = other.GetComponent<Climber>();
		if (climber)
			climber.Embark(primaryPath);

		ClimberPathMover mover = other.GetComponent<ClimberPathMover>();
		if (mover)
			mover.Embark(primaryPath);
	}
}
