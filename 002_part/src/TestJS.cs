/*
 * Logs once at start, then sends OpenRateURLJS to the object named KTAppRater.
 */
using UnityEngine;

public class TestJS : MonoBehaviour
{
	public virtual void Start()
	{
		print("start");
		GameObject.Find("KTAppRater").SendMessage("OpenRateURLJS", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void Update()
	{
	}
}
