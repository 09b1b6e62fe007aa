/*
 * Shows the saved karma and animates the displayed number down toward a new, lower target.
 * LoseKarma saves the clamped value right away, and FixedUpdate moves the shown value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapKarmaManager : MonoBehaviour 
{
	public Text karmaText;
	public float animationSpeed;
	
	private int targetKarma;
	private float currentKarma;
	
	public int CurrentKarma 
	{
		get	{ return targetKarma; }
	}
	
	void Start () 
	{
		targetKarma = DataManager.GetKarma();
		
		currentKarma = targetKarma;
		karmaText.text = targetKarma.ToString ();
	}
	
	public void LoseKarma (int amount)
	{
		targetKarma -= amount;
		if(targetKarma < 0)
		{
			targetKarma = 0;
		}
		DataManager.SetKarma(targetKarma);
	}

	void FixedUpdate () 
	{
		// Compares the int target with the float shown value; the clamp below makes them exactly
		// equal once the animation ends.
		if(targetKarma == currentKarma)
		{
			return;
		}
		
		// Only counts down; for example, a speed of 50 at 0.02 seconds per step lowers it by 1
		// each step.
		currentKarma -= animationSpeed * Time.fixedDeltaTime;
		if(currentKarma < targetKarma)
		{
			currentKarma = targetKarma;
		}
		karmaText.text = ((int)Mathf.Round (currentKarma)).ToString ();
	}
}
