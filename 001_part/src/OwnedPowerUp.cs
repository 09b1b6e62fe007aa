/*
 * Serializable entry pairing a power-up prefab with the owned amount and an activated flag.
 */
using UnityEngine;

[System.Serializable]
public class OwnedPowerUp
{
	public Transform powerUpPrefab;
	public int amountOwned;
	public bool activated;
}
