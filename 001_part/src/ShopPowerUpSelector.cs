using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolling strip of ShopPowerUps (its children). Selecting one makes it the target and slides it
/// to the centre; selecting the target again buys it with karma, or, with activatesPowerUps (the
/// owned power-up selector), switches whether it comes along into levels.
/// </summary>
public class ShopPowerUpSelector : MonoBehaviour 
{
	/// <summary>
	/// Filled from the children when left empty.
	/// </summary>
	public List<ShopPowerUp> powerUps = new List<ShopPowerUp>();
	public bool activatesPowerUps;
	/// <summary>
	/// Found in the scene when left empty.
	/// </summary>
	public MapKarmaManager karmaManager;
	public ShopParticles[] buyParticles = new ShopParticles[0];
	
	public string selectSoundEvent = "";
	public string buySoundEvent = "";
	public string noKarmaSoundEvent = "";
	/// <summary>
	/// The strip covers scrollSpeed * deltaTime of the way to the centre per frame and snaps
	/// within 1 unit.
	/// </summary>
	public float scrollSpeed = 10.0f;
	
	private ShopPowerUp target;
	private bool centering;
	private bool started;
	
	void Awake ()
	{
		if(powerUps.Count == 0)
		{
			foreach(Transform child in transform)
			{
				ShopPowerUp powerUp = child.GetComponent<ShopPowerUp>();
				if(powerUp)
				{
					powerUps.Add (powerUp);
				}
			}
		}
	}
	
	void Start ()
	{
		started = true;
		ShowAmounts ();
	}
	
	/// <summary>
	/// Amounts may have changed while the section was closed.
	/// </summary>
	void OnEnable ()
	{
		if(started)
		{
			ShowAmounts ();
		}
	}
	
	/// <summary>
	/// Quantity labels from the saved amounts; the owned selector also shows activation.
	/// </summary>
	void ShowAmounts ()
	{
		for (int i = 0; i < powerUps.Count; i++) 
		{
			OwnedPowerUp owned = PowerUpManager.GetOwnedPowerUp (powerUps[i].powerUpPrefab);
			if(owned == null)
			{
				continue;
			}
			if(powerUps[i].quantityText)
			{
				powerUps[i].SetQuantity (owned.amountOwned);
			}
			if(activatesPowerUps)
			{
				ShowActivation (powerUps[i], owned.activated);
			}
		}
	}
	
	public void SelectPowerUp (ShopPowerUp powerUp)
	{
		if(powerUp != target)
		{
			target = powerUp;
			SoundManager.PlaySound (selectSoundEvent);
			CenterOnTargetPowerUp ();
			return;
		}
		if(activatesPowerUps)
		{
			ToggleActivation (powerUp);
		}
		else
		{
			Buy (powerUp);
		}
	}
	
	/// <summary>
	/// Without a shown target the first shown power-up becomes it.
	/// </summary>
	public void CenterOnTargetPowerUp ()
	{
		if(!target || !target.gameObject.activeSelf)
		{
			target = null;
			for (int i = 0; i < powerUps.Count; i++) 
			{
				if(powerUps[i].gameObject.activeSelf)
				{
					target = powerUps[i];
					break;
				}
			}
		}
		centering = target;
	}
	
	/// <summary>
	/// The strip moves so the target's anchored x sits at the strip's anchor (the view centre).
	/// </summary>
	void Update ()
	{
		if(!centering)
		{
			return;
		}
		RectTransform strip = GetComponent<RectTransform>();
		float targetX = -target.rectTransform.anchoredPosition.x;
		float x = Mathf.Lerp (strip.anchoredPosition.x, targetX, Mathf.Min (1.0f, scrollSpeed * Time.deltaTime));
		if(Mathf.Abs (targetX - x) < 1.0f)
		{
			x = targetX;
			centering = false;
		}
		strip.anchoredPosition = new Vector2 (x, strip.anchoredPosition.y);
	}
	
	/// <summary>
	/// Needs the saved karma to cover the price and an owned entry to count the purchase in.
	/// </summary>
	void Buy (ShopPowerUp powerUp)
	{
		OwnedPowerUp owned = PowerUpManager.GetOwnedPowerUp (powerUp.powerUpPrefab);
		if(owned == null || DataManager.GetKarma () < powerUp.price)
		{
			SoundManager.PlaySound (noKarmaSoundEvent);
			return;
		}
		if(!karmaManager)
		{
			karmaManager = FindObjectOfType<MapKarmaManager>();
		}
		if(karmaManager)
		{
			karmaManager.LoseKarma (powerUp.price);
		}
		else
		{
			DataManager.SetKarma (DataManager.GetKarma () - powerUp.price);
		}
		owned.amountOwned++;
		PowerUpManager.Instance.Save ();
		
		powerUp.ActivateBuyAnimation ();
		for (int i = 0; i < buyParticles.Length; i++) 
		{
			buyParticles[i].particleSystem.Emit (buyParticles[i].emission);
		}
		SoundManager.PlaySound (buySoundEvent);
	}
	
	void ToggleActivation (ShopPowerUp powerUp)
	{
		OwnedPowerUp owned = PowerUpManager.GetOwnedPowerUp (powerUp.powerUpPrefab);
		if(owned == null)
		{
			return;
		}
		owned.activated = !owned.activated;
		PowerUpManager.Instance.Save ();
		ShowActivation (powerUp, owned.activated);
		SoundManager.PlaySound (selectSoundEvent);
	}
	
	/// <summary>
	/// Animator bool "Activated" on the power-up.
	/// </summary>
	void ShowActivation (ShopPowerUp powerUp, bool activated)
	{
		if(powerUp.animator)
		{
			powerUp.animator.SetBool ("Activated", activated);
		}
	}
}
