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
		
		Vector3 target = new Vector3(hero.position.x, hero.position.y, transform.position.z);
		
		if(!launched)
		{
			if(Vector3.Distance(transform.position, target) > distanceForLaunch)
			   return;
			
			launched = true;
			SoundManager.PlayParentedSound(launchSound, gameObject);
		}
		
		speed += acceleration * Time.fixedDeltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.fixedDeltaTime);
		
		if(Vector3.Distance(transform.position, target) <= collectDistance)
		   Collect();
	}
	
	private void Collect()
	{
		SoundManager.PlaySound(collectSound);
		
		ScoreManager scoreManager = Camera.main.GetComponent<ScoreManager>();
		if(scoreManager)
		   scoreManager.LargeSpiritCollected();
		
		if(pool)
		   ResetForPool();
		else
		   gameObject.SetActive(false);
	}
}
