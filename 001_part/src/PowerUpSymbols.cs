/*
 * Queues owned power-ups and, after startDelay, shows one symbol for each in a row above the
 * player, one every launchDelay seconds. The object deactivates after disableTime, or at once when
 * nothing is queued. Nothing is launched unless PowerUpManager.FirstLevelLoad is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpSymbols : MonoBehaviour
{
	public float interval = 1;
	public float height = 2.0f;
	public float startDelay = 0.5f;
	public float launchDelay = 0.25f;
	public float disableTime = 10.0f;

	public PowerUpSymbol[] powerUpSymbols;

	Queue<OwnedPowerUp> powerUps;

	float xOffset;

	int powerUpCount;

	void Awake ()
	{
		powerUps = new Queue<OwnedPowerUp> ();
		Invoke ("LaunchPowerUpSymbols", startDelay);
		Invoke ("Disable", disableTime);
	}

	void Disable ()
	{
		gameObject.SetActive (false);
	}

	public void EnterPowerUp (OwnedPowerUp powerUp)
	{
		powerUps.Enqueue (powerUp);
	}

	void LaunchPowerUpSymbols ()
	{
		if (!PowerUpManager.FirstLevelLoad) {
			return;
		}

		powerUpCount = powerUps.Count;

		if (powerUpCount < 1) {
			gameObject.SetActive (false);
			return;
		}
		// Centres the row: 3 power-ups at interval 1 give xOffset 1 and positions −1, 0 and +1.
		xOffset = ((powerUpCount - 1) * 0.5f) * interval;

		transform.position = GameObject.FindGameObjectWithTag ("Player").transform.position;

		LaunchPowerUp ();
	}

	void LaunchPowerUp ()
	{
		OwnedPowerUp powerUp = powerUps.Dequeue ();

		PowerUpSymbol symbol = FindPowerUpSymbol (powerUp.powerUpPrefab);
		// Displays amountOwned + 1, and a prefab with no matching symbol makes FindPowerUpSymbol
		// return null.
		symbol.SetText ((powerUp.amountOwned + 1).ToString ());

		// The slot index is powerUpCount − remaining − 1 after the dequeue. For 3 items the first
		// gets slot 0, placed at −1.
		symbol.transform.position = transform.position + (Vector3.up * height) - (Vector3.right * xOffset) + (Vector3.right * interval * (powerUpCount - powerUps.Count - 1));
		symbol.gameObject.SetActive (true);

		if (powerUps.Count > 0) {
			Invoke ("LaunchPowerUp", launchDelay);
		}
	}

	PowerUpSymbol FindPowerUpSymbol (Transform powerUpPrefab)
	{
		for (int i = 0; i < powerUpSymbols.Length; i++) {
			if (powerUpSymbols [i].powerUpPrefab == powerUpPrefab) {
				return powerUpSymbols [i];
			}
		}

		return null;
	}
}
