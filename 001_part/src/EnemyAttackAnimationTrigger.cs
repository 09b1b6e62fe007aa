/*
 * When the player enters the trigger and actually takes damage, it hands the player to the eater,
 * points the camera here, turns input off and starts the subclass's animation. The subclass update
 * then runs on each physics step until the eater's player is cleared, which re-arms the trigger.
 */
using UnityEngine;

public abstract class EnemyAttackAnimationTrigger : MonoBehaviour 
{	
	private bool activated;
	protected bool splitNinja;
	protected Transform ninjaTransform;
	public NinjaEater ninjaEater;
	
	protected abstract void ActivateAnimation();
	protected abstract void ActivationFixedUpdate();
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(activated)
		   return;
		
		Ninja ninja = other.GetComponent<Ninja>();
		bool injuring = ninja.TakeDamage(transform, splitNinja);
		
		if(!injuring)
		   return;
		
		activated = true;
		
		ninjaEater.ninja = ninja;
		
		ninjaTransform = ninja.transform;
		Camera.main.GetComponent<CameraFollow>().ChangeTarget(transform, true);
		Camera.main.GetComponent<InputManager>().InputOff();
		
		ActivateAnimation();
	}
	
	void FixedUpdate()
	{
		if(!activated)
		   return;
		
		if(!ninjaEater.ninja)
		{
			activated = false;
			return;
		}
		
		ActivationFixedUpdate();
	}
}
