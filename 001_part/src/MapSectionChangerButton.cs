/*
 * Switches between two map sections when pressed. It plays a sound and asks the MapSectionOpener
 * to open one object and close the other. It then hides itself through the Disappear animator flag
 * and shows its counterpart button, if one is set.
 */
using UnityEngine;

public class MapSectionChangerButton : MonoBehaviour 
{
	public GameObject openingObject;
	public GameObject closingObject;
	public MapSectionOpener mapSectionOpener;
	public MapSectionChangerButton counterPart;
	public Animator animator;
	public bool startInvisible;
	
	public string soundEvent;
	
	// Use this for initialization
	void Start () 
	{
		if(startInvisible)
		{
			animator.SetBool ("Disappear", true);
		}
	}
	
	public void Activate ()
	{
		SoundManager.PlayParentedSound (soundEvent, gameObject);
		mapSectionOpener.Activate(openingObject, closingObject);
		animator.SetBool ("Disappear", true);
		// Without a counterpart, only this button hides.
		if(counterPart)
		{
			counterPart.Appear();
		}
	}
		
	public void Appear ()
	{
		animator.SetBool ("Disappear", false);
	}
}
