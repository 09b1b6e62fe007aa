/*
 * Drives a boss fist. StartAiming places it at a room's up attack point and eases it toward a
 * point over the player on each physics step until an animation event stops the tracking, while a
 * timed trigger starts the hit animation. Side attacks put it at a given point, turn it to face
 * sideways and play the side hit, and the end of the attack is passed on to the cockpit.
 */
using UnityEngine;

public class CoreFist : MonoBehaviour 
{
	public Animator fistAnimator;
	public float aimSpeed = 1;
	public float aimTime = 2;
	public float hitTime = 2;
	public float hitHeight = 5;
	
	private Ninja ninja;
	private float xOffsetToFist;
	
	public Mode mode;
	public CoreCockpit cockpit;
	private int roomIndex;
	private Quaternion startRotation;
	
	public CoreRoom targetRoom;
	
	void Awake()
	{
		// Kept so that each aim starts from the scene's original orientation.
		startRotation = transform.rotation;
	}
	
	void Start()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	public void StartAiming(CoreRoom room)
	{			
		targetRoom = room;		
		transform.position = room.upAttackPoint.position;
		transform.rotation = startRotation;
		mode = Mode.aim;
		Invoke("StartHitting", aimTime);
	}
	
	private void StartHitting()
	{
		fistAnimator.SetTrigger("Hit");
	}
	
	void FixedUpdate()
	{
		if(mode == Mode.aim)
		   HandleAiming();
	}
	
	private void HandleAiming()
	{
		// The target follows the player's x but stays hitHeight above the room. A lerp factor of
		// aimSpeed × fixedDeltaTime (1 × 0.02) closes 2% of the gap on each step.
		Vector3 targetPosition = new Vector3(ninja.transform.position.x, targetRoom.transform.position.y + hitHeight);
		transform.position = Vector3.Lerp(transform.position, targetPosition, aimSpeed * Time.fixedDeltaTime);
	}
	
	public void SpawnFromPipes()
	{
		cockpit.SpawnFromPipes();
		roomIndex++;
	}
	
	public void StartSideAttack(Vector3 startPoint)
	{	
		mode = Mode.hit;
		transform.position = startPoint;
		Quaternion rotation = Helpers.LookRotation(Vector3.right, true);
		
		//HACK: too specific to this scene
		if(startRotation.eulerAngles.y < 100)
		   rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, 180, rotation.eulerAngles.z);
		
		rotation.eulerAngles = new Vector3(180, rotation.eulerAngles.y, rotation.eulerAngles.z);
		transform.rotation = rotation;
		
		fistAnimator.SetTrigger("Side Hit");
	}
	
	public void EndSideAttack()
	{
		cockpit.EndSideAttack();
	}
	
	public void StopAiming()
	{
		mode = Mode.hit;
	}
	
	public enum Mode
	{
		intro,
		aim,
		hit
	}
}
