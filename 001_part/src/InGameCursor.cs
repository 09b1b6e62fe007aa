using UnityEngine;

/// <summary>
/// The software cursor. Its world position follows the mouse, or with a gamepad in use is moved
/// by the right stick, relative to the camera and kept inside the view; this object is drawn there.
/// </summary>
public class InGameCursor : MonoBehaviour
{
	/// <summary>
	/// World units per second at full stick.
	/// </summary>
	public float stickSpeed = 15;

	static Vector2 stickOffset;

	public static Vector2 CursorPosition
	{
		get
		{
			Camera camera = Camera.main;
			if (!camera)
				return Vector2.zero;

			if (GamepadInputManager.GamepadOn)
				return (Vector2)camera.transform.position + stickOffset;

			Vector3 mouse = Input.mousePosition;
			return camera.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, -camera.transform.position.z));
		}
	}

	void Update()
	{
		if (GamepadInputManager.GamepadOn)
			MoveWithStick();

		Vector2 position = CursorPosition;
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	void MoveWithStick()
	{
		// Real time, so the cursor keeps its speed in bullet time.
		stickOffset += GamepadInputManager.RightStick * stickSpeed * DeltaTimer.RealDeltaTime;

		Bounds view = Camera.main.OrthographicBounds();
		stickOffset = new Vector2(Mathf.Clamp(stickOffset.x, -view.extents.x, view.extents.x), Mathf.Clamp(stickOffset.y, -view.extents.y, view.extents.y));
	}
}
