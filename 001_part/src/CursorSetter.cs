/*
 * Sets the cursor texture and hotspot on Awake, then hides the system cursor.
 */
using UnityEngine;

public class CursorSetter : MonoBehaviour {
	public Texture2D texture;
	public Vector2 hotspot;
	public CursorMode cursorMode;
	
	void Awake() {
		Cursor.SetCursor(texture, hotspot, cursorMode);
		Screen.showCursor = false;
	}	
}
