/*
 * Keeps the first instance; any later copy destroys its whole object immediately in Awake.
 */
using UnityEngine;

public class FabricDestroyer : MonoBehaviour 
{
	public static FabricDestroyer instance;

	void Awake()
	{
		if(!instance)
			instance = this;
		else
			DestroyImmediate(gameObject);
	}
}
