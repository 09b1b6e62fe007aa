using UnityEngine;

/// <summary>
/// Spirit from a dead enemy (pooled in the "Spirit" sub-pool): flies out along the given
/// direction, slows down, then homes in on the hero and counts for the level's ScoreManager on
/// reaching it.
/// </summary>
public class Spirit : Poolable 
{
	public float launchSpeed = 8;
	public float launchDrag = 4;
	public float homingDelay = 0.3f;
	public float homingAcceleration = 40;
	public float collectDistance = 0.5f;
	public string collectSound = "";
	
	private Transform hero;
	private Vector3 velocity;
	private float homingSpeed;
	private bool homing;
	
	public override void WakeUp()
	{
		base.WakeUp();
		CancelInvoke();
		velocity = Vector3.zero;
		homingSpeed = 0;
		homing = false;
	}
	
	public void GiveDirection(Vector3 direction)
	{
		velocity = new Vector3(direction.x, direction.y).normalized * launchSpeed;
		Invoke("StartHoming", homingDelay);
	}
	
	private void StartHoming()
	{
		homing = true;
	}
	
	void FixedUpdate()
	{
		// The outward flight slows down while homing speeds up, so the spirit always arrives.
		velocity *= Mathf.Max(0, 1 - launchDrag * Time.fixedDeltaTime);
		transform.position += velocity * Time.fixedDeltaTime;
		
		if(!homing)
		   return;
		
		if(!hero)
		   hero = GameObject.FindGameObjectWithTag("Player").transform;
		
		// Only x and y follow the hero; z keeps the spirit drawn in front.
		if(Helpers.HomeIn(transform, hero, ref homingSpeed, homingAcceleration, collectDistance))
		   Collect();
	}
	
	private void Collect()
	{
		SoundManager.PlaySound(collectSound);
		
		ScoreManager scoreManager = Camera.main.GetComponent<ScoreManager>();
		if(scoreManager)
		   scoreManager.SpiritCollected();
		
		ResetForPool();
	}
}
