/*
 * Shows only the power-ups the player owns in the shop selector, laid out left to right, then
 * centers the selector. Each shop entry is matched to an owned entry by prefab. Entries owned zero
 * times are hidden, and owned ones are placed one after another by width.
 */
using UnityEngine;

public class PowerUpSelectorPopulator : MonoBehaviour 
{
	public ShopPowerUpSelector powerUpSelector;
	private PowerUpManager powerUpManager;
	// Use this for initialization
	void Start () 
	{
		powerUpManager = PowerUpManager.Instance;
		PopulatePowerUpSelector();
	}
	
	public void PopulatePowerUpSelector ()
	{
		float currentX = 0.0f;
		for (int i = 0; i < powerUpSelector.powerUps.Count; i++) 
		{
			ShopPowerUp shopPowerUp = powerUpSelector.powerUps[i];
			// Only the first owned entry with the same prefab counts. A shop entry with no match
			// keeps its current active state and position.
			for (int j = 0; j < powerUpManager.ownedPowerUps.Length; j++) 
			{
				OwnedPowerUp powerUp = powerUpManager.ownedPowerUps[j];
				if(powerUp.powerUpPrefab == shopPowerUp.powerUpPrefab)
				{
					if(powerUp.amountOwned < 1)
					{
						shopPowerUp.gameObject.SetActive (false);
					}
					else
					{
						shopPowerUp.gameObject.SetActive (true);
						// With three owned entries 100 wide, they go to x 0, 100 and 200; hidden
						// entries take no space.
						shopPowerUp.rectTransform.anchoredPosition = new Vector2 (currentX, shopPowerUp.rectTransform.anchoredPosition.y);
						currentX += shopPowerUp.rectTransform.sizeDelta.x;
					}
					break;
				}
			}
		}
		
		// Centering runs after the layout, so it uses the new positions.
		powerUpSelector.CenterOnTargetPowerUp ();
	}
}
