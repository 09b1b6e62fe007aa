using UnityEngine;

/// <summary>
/// Final boss brain. From the first living room the fist aims and strikes; the strike spawns from the
/// pipes and shows the weak point (CoreDamageTarget). Each non-lethal hit on it splits the room open
/// and the cockpit moves down to the next living room, where it opens with a side attack from the
/// hero's side before aiming again. The lethal hit kills it; the "Die" animation's events split it
/// and release the black spirit (CoreCockpitAnimationEvents).
/// </summary>
public class CoreCockpit : MonoBehaviour 
{
	public CoreRoom[] rooms;
	public CoreFist fist;
	public CoreDamageTarget damageTarget;
	public Spawner[] pipes;
	public Animator animator;
	public float moveSpeed = 5;
	public string damageSound = "";
	public string deathSound = "";
	
	private CoreRoom room;
	private Transform ninja;
	private bool moving;
	private bool dead;
	
	void Start()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").transform;
		room = FirstLivingRoom();
		transform.position = room.cockPitPoint.position;
		room.EnableHeightChangers();
		fist.StartAiming(room);
	}
	
	void FixedUpdate()
	{
		if(!moving)
		   return;
		
		Vector3 target = room.cockPitPoint.position;
		transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.fixedDeltaTime);
		
		if(transform.position != target)
		   return;
		
		moving = false;
		bool ninjaOnLeft = ninja.position.x < target.x;
		fist.StartSideAttack(ninjaOnLeft ? room.leftSideAttackPoint.position : room.rightSideAttackPoint.position);
	}
	
	private CoreRoom FirstLivingRoom()
	{
		for(int i = 0; i < rooms.Length; i++)
		{
			if(!rooms[i].Dead)
			   return rooms[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// Called by the fist's strike: the pipes start spawning and the weak point shows, spinning.
	/// </summary>
	public void SpawnFromPipes()
	{
		if(dead)
		   return;
		
		for(int i = 0; i < pipes.Length; i++)
		{
			pipes[i].InitiateSpawning();
		}
		
		damageTarget.Appear();
		animator.SetBool("Spinning", true);
	}
	
	public void StopSpinning()
	{
		animator.SetBool("Spinning", false);
	}
	
	public void TakeDamage()
	{
		// CoreDamageTarget also flashes damage right after Die.
		if(dead)
		   return;
		
		animator.SetTrigger("Take Damage");
		SoundManager.PlayParentedSound(damageSound, gameObject);
		
		room.DisableHeightChangers();
		Splitter splitter = room.splitterCollider.GetComponent<Splitter>();
		if(splitter)
		   splitter.Split();
		room.splitterCollider.enabled = false;
		
		CoreRoom next = FirstLivingRoom();
		// With no room left the cockpit stays put, and the fist strikes there again until the
		// lethal hit.
		if(!next)
		{
			fist.StartAiming(room);
			return;
		}
		
		room = next;
		room.EnableHeightChangers();
		moving = true;
	}
	
	public void EndSideAttack()
	{
		if(!dead)
		   fist.StartAiming(room);
	}
	
	public void Die()
	{
		dead = true;
		moving = false;
		fist.StopAiming();
		animator.SetBool("Spinning", false);
		animator.SetTrigger("Die");
		SoundManager.PlayParentedSound(deathSound, gameObject);
	}
}
