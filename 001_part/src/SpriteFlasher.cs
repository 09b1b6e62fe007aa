using UnityEngine;

/// <summary>
/// Damage flash: tints the sprites with flashColor a few times, keeping their alpha so fading parts
/// keep fading.
/// </summary>
public class SpriteFlasher : MonoBehaviour 
{
	public Color flashColor = Color.red;
	public float flashTime = 0.06f;
	public int flashes = 2;
	/// <summary>
	/// Filled from the children in Awake when left empty.
	/// </summary>
	public SpriteRenderer[] sprites;
	
	private Color[] startColors;
	private int togglesLeft;
	
	void Awake()
	{
		if(sprites == null || sprites.Length < 1)
		   sprites = GetComponentsInChildren<SpriteRenderer>();
		
		startColors = new Color[sprites.Length];
		for(int i = 0; i < sprites.Length; i++)
		{
			startColors[i] = sprites[i].color;
		}
	}
	
	public void StartFlashing()
	{
		CancelInvoke("Toggle");
		togglesLeft = flashes * 2;
		Toggle();
	}
	
	// Odd counts left show the flash, even ones the normal colour, so the last toggle ends unflashed.
	private void Toggle()
	{
		togglesLeft--;
		Tint(togglesLeft % 2 == 1);
		
		if(togglesLeft > 0)
		   Invoke("Toggle", flashTime);
	}
	
	private void Tint(bool flashed)
	{
		for(int i = 0; i < sprites.Length; i++)
		{
			if(!sprites[i])
			   continue;
			
			Color color = flashed ? flashColor : startColors[i];
			sprites[i].color = new Color(color.r, color.g, color.b, sprites[i].color.a);
		}
	}
	
	void OnDisable()
	{
		// A pooled enemy must not come back tinted.
		CancelInvoke("Toggle");
		Tint(false);
	}
}
