using UnityEngine;

/// <summary>
/// The boss's last form, released when the cockpit dies: it shows, rises for riseTime, then flies
/// into the hero and is gone (its object turns inactive, which CoreWinSignals waits for).
/// </summary>
public class CoreBlackSpirit : MonoBehaviour 
{
	public GameObject model;
	public float riseSpeed = 1;
	public float riseTime = 2;
	public float acceleration = 20;
	public float collectDistance = 0.5f;
	public string collectSound = "";
	
	private Transform hero;
	private float speed;
	private Mode mode = Mode.waiting;
	
	void Awake()
	{
		if(model)
		   model.SetActive(false);
	}
	
	void Start()
	{
		hero = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public void Activate()
	{
		if(mode != Mode.waiting)
		   return;
		
		if(model)
		   model.SetActive(true);
		
		mode = Mode.rising;
		Invoke("StartFlying", riseTime);
	}
	
	private void StartFlying()
	{
		mode = Mode.flying;
	}
	
	void FixedUpdate()
	{
		if(mode == Mode.rising)
		{
			transform.position += Vector3.up * riseSpeed * Time.fixedDeltaTime;
		}
		else if(mode == Mode.flying && Helpers.HomeIn(transform, hero, ref speed, acceleration, collectDistance))
		{
			SoundManager.PlaySound(collectSound);
			gameObject.SetActive(false);
		}
	}
	
	private enum Mode
	{
		waiting,
		rising,
		flying
	}
}
