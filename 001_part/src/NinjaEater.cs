using UnityEngine;

/// <summary>
/// Holds the hero an enemy has grabbed. Setting ninja back to null, as Enemy.ResetForPool does,
/// re-arms the enemy's attack trigger.
/// </summary>
public class NinjaEater : MonoBehaviour 
{
	public Ninja ninja;
}
