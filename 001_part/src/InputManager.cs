/*
 * Reads the mouse, the keyboard axis and the gamepad trigger each frame and turns them into player
 * moves, attacks or a pause menu. After the player dies, the next click or trigger press restarts
 * the game instead. Other components toggle input with the public switches, and a click is
 * resolved by a point raycast at the in-game cursor.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	static float minDistanceForMove = .1f;
	public AimSwords aimSwords;
	public Transform aimPrefab;
	public LayerMask rayCastLayer;
	protected Ninja ninja;
	/// <summary>
	/// Set only when the camera renders to a texture; mouse coordinates are then rescaled to that
	/// texture.
	/// </summary>
	Vector2? renderTextureSize;
	bool ninjaDead;
	int latestTouch;
	public bool inputOn = true;
	
	void Start () {
		ninja = FindObjectOfType<Ninja>();
		if (transform.camera.targetTexture)
			renderTextureSize = new Vector2(transform.camera.targetTexture.width, transform.camera.targetTexture.height);
	}
	public Vector3 MousePosition {
		get {
			if (!renderTextureSize.HasValue)
				return Input.mousePosition;
			// Screen 1920 wide, texture 480 and mouse x 960 give 240.
			float x = Input.mousePosition.x / Screen.width * renderTextureSize.Value.x;
			float y = Input.mousePosition.y / Screen.height * renderTextureSize.Value.y;
			return new Vector3(x, y, Input.mousePosition.z);
		}
	}
	void Update () {
		if (ninjaDead) {
			HandleDeathInput();
			return;
		}
		// No input is taken while there is no player, input is off, or an attack is playing.
		if (!ninja || !inputOn || ninja.Attacking)
			return;
		HandlePCInput();
	}
	void HandleTouchInput() {
		if (Input.touchCount < 1)
		{
			latestTouch = -1;
			ninja.StopMoving();
			return;
		}
		Touch ninjaTouch = Input.touches[0];
		for(int i = 0;i < Input.touches.Length;i++)
		{
			Touch touch = Input.touches[i];
			if(touch.phase == TouchPhase.Began)
				latestTouch = touch.fingerId;
			if(touch.fingerId == latestTouch)
				ninjaTouch = touch;
		}
		if (ninjaTouch.phase == TouchPhase.Began)
		{
			if (HandleBegunInput(ninjaTouch.position))
				return;
		}
		else
		{
			int direction = ninjaTouch.position.x >= Screen.width * .5f ? 1 : -1;
			ninja.Move(direction);
		}
		
	}
	void InputReadForFirstTime () {
		Manager.GameManager.StartGame();
	}
	bool AttackInputDown {
		get {
			return  Input.GetMouseButtonDown(0) || GamepadInputManager.RightTriggerDown;
		}
	}
	void HandlePCInput() {
		// Calls StartGame on every frame that has attack or movement input.
		if (AttackInputDown || Input.GetAxis("Horizontal") != 0)
			InputReadForFirstTime();
		// Attack wins over movement in the same frame; no input at all stops the player.
		if (AttackInputDown)
		{
			if (HandleBegunInput(MousePosition))
				return;
		}
		else if (Input.GetAxis("Horizontal") != 0) {
			int direction = Input.GetAxis("Horizontal") > 0 ? 1 : -1;
			ninja.Move(direction);
		}
		else {
			ninja.StopMoving();
		}
	}
	protected virtual bool HandleBegunInput(Vector3 inputHitPoint) {
		// Zero direction makes this a point test at the cursor within the given layers.
		RaycastHit2D hit = Physics2D.Raycast(InGameCursor.CursorPosition,Vector2.zero,100f,rayCastLayer);
		if (!hit)
			return false;
		PauseButton pause = hit.transform.GetComponent<PauseButton>();
		// The pause button takes priority over enemies and is the only hit that returns true.
		if (pause) {
			pause.ActivateInGameMenu();
			return true;
		}
		Enemy enemy = hit.transform.GetComponent<Enemy>();
		// A new attack starts only when none is already in progress.
		if (enemy && !ninja.AttackInProgress) {
			aimSwords.Activate(enemy.AttackTarget);
			ninja.Attack(enemy);
		}
		return false;
	}
	void HandleDeathInput() {
		if (Input.GetMouseButtonDown(0) || GamepadInputManager.RightTriggerDown)
		{
			ninjaDead = false;
			Manager.GameManager.FastRestart();
		}
	}
	bool HitFarEnoughToMove(float hitX) {
		return Mathf.Abs(hitX - ninja.transform.position.x) >= minDistanceForMove;
	}
	public void NinjaDeath() {
		ninjaDead = true;
	}
	public void InputOff() {
		inputOn = false;
	}
	public void InputOn() {
		inputOn = true;
	}
	public void ResetInput() {
		inputOn = true;
		ninjaDead = false;
	}
	public void NinjaDeadOff() {
		ninjaDead = false;
	}
	public static bool PlayerActing {
		get {
			return Input.GetAxis("Horizontal") != 0;
		}
	}
}
