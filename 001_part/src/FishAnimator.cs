/*
 * Sets the animator's Dying bool once the fish is going to die; nothing here ever clears it.
 */
using UnityEngine;

public class FishAnimator : MonoBehaviour 
{
	private Fish fish;
	private Animator animator;
	
	// Use this for initialization
	void Start () 
	{
		fish = GetComponent<Fish>();
		animator = fish.animator;
	}
	
	void FixedUpdate () 
	{
		if(fish.GoingToDie)
		   animator.SetBool("Dying", true);
	}
}
