using UnityEngine;

/// <summary>
/// Spins a cog at rotation degrees per second. Its children are the cog's colliders; Mover carries
/// a hero clinging to them round at rotation.z.
/// </summary>
public class Roller : MonoBehaviour 
{
	public Vector3 rotation;
	
	void FixedUpdate()
	{
		transform.Rotate(rotation * Time.fixedDeltaTime);
	}
}
