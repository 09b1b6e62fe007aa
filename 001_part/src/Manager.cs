using UnityEngine;

/// <summary>
/// Global access to the level's GameManager; a scene without one gets a new one on first use.
/// </summary>
public static class Manager
{
	static GameManager gameManager;

	public static GameManager GameManager
	{
		get
		{
			if (!gameManager)
			{
				gameManager = Object.FindObjectOfType<GameManager>();
				if (!gameManager)
					gameManager = new GameObject("Game Manager").AddComponent<GameManager>();
			}
			return gameManager;
		}
	}
}
