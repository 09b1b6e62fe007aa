using UnityEngine;

/// <summary>
/// On-screen pause button: a child of the main camera with a Collider2D that InputManager hits.
/// Opens the in-game menu and hides itself meanwhile; SetPosition keeps it in its screen corner.
/// </summary>
public class PauseButton : MonoBehaviour 
{
	public InGameMenu inGameMenu;
	/// <summary>
	/// The screen corner, in viewport coordinates, the button keeps its offset from.
	/// </summary>
	public Vector2 viewportCorner = new Vector2 (1.0f, 1.0f);
	public string pauseSoundEvent = "";
	
	private Vector3 cornerOffset;
	private float startSize;
	
	void Start ()
	{
		ReadStartPlacement ();
	}
	
	void ReadStartPlacement ()
	{
		if(startSize > 0.0f)
		{
			return;
		}
		startSize = Camera.main.orthographicSize;
		cornerOffset = transform.position - CornerPosition ();
	}
	
	public void ActivateInGameMenu ()
	{
		SoundManager.PlaySound (pauseSoundEvent);
		inGameMenu.Activate (this);
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Keeps the offset from the corner at the start, scaled with the camera size.
	/// </summary>
	public void SetPosition ()
	{
		ReadStartPlacement ();
		Vector3 position = CornerPosition () + cornerOffset * (Camera.main.orthographicSize / startSize);
		transform.position = new Vector3 (position.x, position.y, transform.position.z);
	}
	
	Vector3 CornerPosition ()
	{
		return Camera.main.ViewportToWorldPoint (new Vector3 (viewportCorner.x, viewportCorner.y, 0.0f));
	}
}
