/*
 * Spawns a copy of the wing sound prefab at the enemy and parents it so the sound follows the
 * enemy.
 */
using UnityEngine;

public class FlyingEnemySoundPlayer : MonoBehaviour 
{
	public Transform wingSound;

	public void PlayWingSound()
	{
		Transform soundPlaying = Instantiate(wingSound, transform.position, transform.rotation) as Transform;
		soundPlaying.parent = transform;
	}
}
