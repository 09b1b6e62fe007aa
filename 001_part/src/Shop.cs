/*
 * Holds the shop section, hides it on Start, and writes each power-up's owned amount from
 * PowerUpManager into its entry when Setup is called.
 */
using UnityEngine;

public class Shop : MonoBehaviour 
{
	public ShopPowerUpSelector powerUpSelector;
	void Start () 
	{
		gameObject.SetActive (false);
	}
	
	public void Setup ()
	{
		for (int i = 0; i < powerUpSelector.powerUps.Count; i++) 
		{
			ShopPowerUp shopPowerup = powerUpSelector.powerUps[i];
			int currentAmount = PowerUpManager.PowerUpAmount(shopPowerup.powerUpPrefab);
			shopPowerup.SetQuantity(currentAmount);
		}
		
	}
}
