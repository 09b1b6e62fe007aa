using UnityEngine;

/// <summary>
/// Large spirit placed in a level by CollectableSpiritSpawner: once the hero comes within
/// distanceForLaunch it launches toward the hero and counts as the level's large spirit on reaching
/// it.
/// </summary>
public class CollectableSpirit : Poolable 
{
	public float distanceForLaunch = 5;
	public float acceleration = 30;
	public float collectDistance = 0.5f;
	public string launchSound = "";
	public string collectSound = "";
	
	private Transform hero;
	private float speed;
	private bool launched;
	
	public override void WakeUp()
	{
		base.WakeUp();
		speed = 0;
		launched = false;
	}
	
	void FixedUpdate()
	{
		if(!hero)
		   hero = GameObject.FindGameObjectWithTag("Player").transform;
		
		if(!launched)
		{
			if(Vector2.Distance(transform.position, hero.position) > distanceForLaunch)
			   return;
			
			launched = true;
			SoundManager.PlayParentedSound(launchSound, gameObject);
		}
		
		if(Helpers.HomeIn(transform, hero, ref speed, acceleration, collectDistance))
		   Collect();
	}
	
	private void Collect()
	{
		SoundManager.PlaySound(collectSound);
		
		ScoreManager scoreManager = Camera.main.GetComponent<ScoreManager>();
		if(scoreManager)
		   scoreManager.LargeSpiritCollected();
		
		ResetForPool();
	}
}
