/*
 * Shows one buyable power-up in the shop, with its price, prefab and owned quantity. A press is
 * passed to the ShopPowerUpSelector on the parent object. A purchase adds one to the shown
 * quantity and restarts the bought animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPowerUp : MonoBehaviour 
{
	public int price;
	public Transform powerUpPrefab;
	
	public Text quantityText;
	
	public RectTransform rectTransform;
	public Animator animator;
	public string sbAnimation;
	
	private ShopPowerUpSelector powerUpSelector;
	
	void Awake ()
	{
		// The direct parent must have a ShopPowerUpSelector, or SelectPowerUp has no selector to
		// call.
		powerUpSelector = transform.parent.GetComponent<ShopPowerUpSelector>();
	}
	
	public void SelectPowerUp ()
	{
		powerUpSelector.SelectPowerUp (this);
	}
	
	public void SetQuantity (int amount)
	{
		quantityText.text = amount.ToString();
	}
	
	public void IncreaseQuantity ()
	{
		// Parses the shown number, so the text must already hold an integer, such as one written
		// by SetQuantity.
		quantityText.text = (int.Parse(quantityText.text) + 1).ToString();
	}
	public void ActivateBuyAnimation ()
	{
		IncreaseQuantity ();
		// Layer -1 and a time of 0 restart the animation from its start, even if it is already
		// playing.
		animator.Play ("Power Up Bought", -1, 0.0f);
	}
}
