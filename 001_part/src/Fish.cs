/*
 * A pooled fish that leaps from a spawner and faces along its velocity. Once returnToWasteTime has
 * passed, falling back below the spawner triggers a waste reaction and returns it to the pool.
 * Being attacked plays its death animation.
 */
using UnityEngine;

public class Fish : Enemy 
{
	public float returnToWasteTime = 1;
	public float disappearInWaste = 0.5f;
	public Transform particlePosition;
	
	[HideInInspector] public FishSpawner fishSpawner;
	private bool goBackToWaste;
	private Ninja ninja;
	
	/// <summary>
	/// Also true as soon as the player has picked this fish as its attack target.
	/// </summary>
	public bool GoingToDie { get { return Dying || ninja.AttackTarget == transform; } }
	
	public override void Start()
	{
		base.Start();
		
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	void FixedUpdate()
	{
		HandleRotation();
		
		// Falling back below its spawner is reaching the waste it leapt out of.
		if(fishSpawner && hitBox.activeSelf && transform.position.y < fishSpawner.transform.position.y)
		   EnterWaste();
	}
	
	private void HandleRotation()
	{
		if(rigidbody2D.isKinematic)
		   return;
		
		// Faces along the velocity, then rolls over if that left it upside down.
		transform.right = rigidbody2D.velocity;
		
		if(transform.up.y < 0)
		   transform.Rotate(Vector3.right * 180);
	}
	
	public override void WakeUp ()
	{
		base.WakeUp ();
		
		goBackToWaste = false;
		CancelInvoke();
		Invoke("GoBackToWaste", returnToWasteTime);
		
		if(hitBox)
		   hitBox.SetActive(true);
	}
	
	private void GoBackToWaste()
	{
		goBackToWaste = true;
	}
	
	public void EnterWaste()
	{
		// Ignored before returnToWasteTime has passed and while the fish is dying.
		if(!goBackToWaste || Dying)
		   return;
		
		fishSpawner.FishWasteReaction(particlePosition.position);
		Invoke("ResetForPool", disappearInWaste);
		hitBox.SetActive(false);
	}
	
	protected override void Die(float delay)
	{
		// Cancelled only on the first call and before base.Die schedules its own invokes, so
		// pending waste calls stop while Disable still runs.
		if(!Dying)
		   CancelInvoke();
		
		base.Die(delay);
	}
	
	public override void GetAttacked()
	{
		base.GetAttacked ();
		animator.SetTrigger("Die");
	}
}
