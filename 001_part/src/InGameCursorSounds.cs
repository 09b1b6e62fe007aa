using UnityEngine;

/// <summary>
/// Plays hoverSound when the in-game cursor comes onto an enemy; CursorScaler disables it while
/// the cursor is hidden.
/// </summary>
public class InGameCursorSounds : MonoBehaviour
{
	public string hoverSound = string.Empty;
	public LayerMask rayCastLayer;

	Enemy previousEnemy;

	void Update()
	{
		RaycastHit2D hit = Physics2D.Raycast(InGameCursor.CursorPosition, Vector2.zero, 100f, rayCastLayer);
		Enemy enemy = hit ? hit.transform.GetComponent<Enemy>() : null;

		if (enemy && enemy != previousEnemy)
			SoundManager.PlaySound(hoverSound);

		previousEnemy = enemy;
	}

	void OnDisable()
	{
		previousEnemy = null;
	}
}
