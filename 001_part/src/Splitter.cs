using UnityEngine;

/// <summary>
/// A wall or shell that splits open: plays its "Split" animation and stops blocking.
/// </summary>
public class Splitter : MonoBehaviour 
{
	public Animator animator;
	public Collider2D[] colliders;
	public string splitSound = "";
	
	public void Split()
	{
		if(animator)
		   animator.SetTrigger("Split");
		
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = false;
		}
		
		SoundManager.PlayParentedSound(splitSound, gameObject);
	}
}
