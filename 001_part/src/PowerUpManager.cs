using UnityEngine;

/// <summary>
/// Keeps the owned power-ups across scenes and saves them per prefab name. On a level's first
/// load (not on a reload of the same level) every activated, owned power-up is created at the
/// hero, one of it is used, and it is handed to PowerUpSymbols.
/// </summary>
public class PowerUpManager : MonoBehaviour 
{
	private static PowerUpManager instance;
	public static PowerUpManager Instance 
	{
		get { return instance; }
	}
	
	private static bool firstLevelLoad = true;
	/// <summary>
	/// False when the scene just loaded is the one loaded before it (a restart).
	/// </summary>
	public static bool FirstLevelLoad 
	{
		get { return firstLevelLoad; }
	}
	
	/// <summary>
	/// One entry per power-up; the inspector amounts are the defaults until something is saved.
	/// </summary>
	public OwnedPowerUp[] ownedPowerUps = new OwnedPowerUp[0];
	
	private int previousLevel = -1;
	private bool levelHandled;
	
	void Awake ()
	{
		// The first one is kept across loads; a scene's own copy leaves.
		if(instance && instance != this)
		{
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		Load ();
	}
	
	/// <summary>
	/// For the scene this manager starts in, when no load message came for it.
	/// </summary>
	void Start ()
	{
		if(instance == this && !levelHandled)
		{
			LevelLoaded ();
		}
	}
	
	void OnLevelWasLoaded (int level)
	{
		if(instance == this)
		{
			LevelLoaded ();
		}
	}
	
	void LevelLoaded ()
	{
		levelHandled = true;
		firstLevelLoad = Application.loadedLevel != previousLevel;
		previousLevel = Application.loadedLevel;
		if(!firstLevelLoad)
		{
			return;
		}
		// Only level scenes have the hero.
		GameObject hero = GameObject.FindGameObjectWithTag ("Player");
		if(!hero)
		{
			return;
		}
		PowerUpSymbols symbols = FindObjectOfType<PowerUpSymbols>();
		for (int i = 0; i < ownedPowerUps.Length; i++) 
		{
			OwnedPowerUp powerUp = ownedPowerUps[i];
			if(!powerUp.activated || powerUp.amountOwned < 1)
			{
				continue;
			}
			Instantiate (powerUp.powerUpPrefab, hero.transform.position, powerUp.powerUpPrefab.rotation);
			powerUp.amountOwned--;
			if(symbols)
			{
				symbols.EnterPowerUp (powerUp);
			}
		}
		Save ();
	}
	
	public static int PowerUpAmount (Transform powerUpPrefab)
	{
		OwnedPowerUp powerUp = GetOwnedPowerUp (powerUpPrefab);
		return powerUp != null ? powerUp.amountOwned : 0;
	}
	
	/// <summary>
	/// The entry for the prefab, or null when there is none (or no manager).
	/// </summary>
	public static OwnedPowerUp GetOwnedPowerUp (Transform powerUpPrefab)
	{
		if(!instance)
		{
			return null;
		}
		for (int i = 0; i < instance.ownedPowerUps.Length; i++) 
		{
			if(instance.ownedPowerUps[i].powerUpPrefab == powerUpPrefab)
			{
				return instance.ownedPowerUps[i];
			}
		}
		return null;
	}
	
	public void Save ()
	{
		for (int i = 0; i < ownedPowerUps.Length; i++) 
		{
			OwnedPowerUp powerUp = ownedPowerUps[i];
			PlayerPrefs.SetInt (AmountKey (powerUp), powerUp.amountOwned);
			PlayerPrefs.SetInt (ActivatedKey (powerUp), powerUp.activated ? 1 : 0);
		}
		PlayerPrefs.Save ();
	}
	
	void Load ()
	{
		for (int i = 0; i < ownedPowerUps.Length; i++) 
		{
			OwnedPowerUp powerUp = ownedPowerUps[i];
			if(PlayerPrefs.HasKey (AmountKey (powerUp)))
			{
				powerUp.amountOwned = PlayerPrefs.GetInt (AmountKey (powerUp));
			}
			if(PlayerPrefs.HasKey (ActivatedKey (powerUp)))
			{
				powerUp.activated = PlayerPrefs.GetInt (ActivatedKey (powerUp)) == 1;
			}
		}
	}
	
	static string AmountKey (OwnedPowerUp powerUp)
	{
		return "PowerUp " + powerUp.powerUpPrefab.name + " Amount";
	}
	
	static string ActivatedKey (OwnedPowerUp powerUp)
	{
		return "PowerUp " + powerUp.powerUpPrefab.name + " Activated";
	}
}
