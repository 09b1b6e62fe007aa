/*
 * A boss weak spot that stays hidden until Appear is called and then takes hits through Enemy's
 * health handling. A hit that does not kill hides it again, stops the cockpit spinning, flashes
 * the cockpit part way into the split delay and later turns the color animators red. A fatal hit
 * kills the cockpit, flashes at once and plays the "Die" color trigger after deathDelay.
 */
using UnityEngine;

public class CoreDamageTarget : Enemy 
{
	public float deathDelay;
	public Animator[] colorAnimators;
	public CoreCockpit cockpit;
	public SpriteFlasher damageFlasher;
	public float turnRedDelay = 2;
	
	public override void Start()
	{
		base.Start ();
		
		// Hidden from the start, so only Appear makes it show.
		gameObject.SetActive(false);
	}
	
	protected override void GetHurt(float delay)
	{
		base.GetHurt(delay); 
				
		cockpit.StopSpinning();
		gameObject.SetActive(false);
		// With delay 1 the flash comes at 1 × 0.95 × 0.5 = 0.475 seconds.
		Invoke("FlashFromDamage", delay * Enemy.splitDelay * 0.5f);
		Invoke("TurnRed", turnRedDelay);
	}
	
	private void FlashFromDamage()
	{
		cockpit.TakeDamage();
		damageFlasher.StartFlashing();
	}
	
	public void Appear()
	{
		TriggerColorAnimators("Turn Green");
		hitBox.SetActive(true);
		hitBox.collider2D.enabled = true;
		
		gameObject.SetActive(true);
	}
	
	protected override void Die(float delay)
	{
		if(Dying)
		   return;
		
		base.Die(delay);
		
		cockpit.Die();
		FlashFromDamage();
		Invoke("TriggerDeathColorAnimators", deathDelay);		
	}
	
	private void AnimateDeath()
	{
		TriggerColorAnimators("Die");
	}
	
	private void TurnRed()
	{
		TriggerColorAnimators("Turn Red");
	}
	
	private void TriggerDeathColorAnimators()
	{
		TriggerColorAnimators("Die");
	}
	
	private void TriggerColorAnimators(string trigger)
	{
		for(int i = 0; i < colorAnimators.Length; i++)
		{
			colorAnimators[i].SetTrigger(trigger);
		}
	}
}
