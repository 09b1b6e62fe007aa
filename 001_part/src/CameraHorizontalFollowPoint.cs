/*
 * While the player is inside this trigger, hands the camera either the player or a follow point,
 * depending on which side of the point the player is on. Leaving the trigger returns the camera to
 * the player.
 */
using UnityEngine;

public class CameraHorizontalFollowPoint : MonoBehaviour {
	public Transform followObject;
	public Mode mode = Mode.rightSide;
	public enum Mode{
		leftSide,
		center,
		rightSide,
	}
	Ninja ninja;
	CameraFollow cameraFollow;
	bool following = false;
	
	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
	}
	
	void FixedUpdate () {
		if (!following)
			return;
		if (mode == Mode.leftSide) {
			if (ninja.transform.position.x <= followObject.position.x) {
				cameraFollow.ChangeTarget(ninja.transform,true);
				return;
			}
		}
		if (mode == Mode.rightSide) {
			if (ninja.transform.position.x >= followObject.position.x) {
				cameraFollow.ChangeTarget(ninja.transform,true);
				return;
			}
		}
		// Reached in center mode, or while the player has not crossed to the mode's side of the
		// point. The camera then holds the point, which outside center mode is lifted to the
		// player's height.
		cameraFollow.ChangeTarget(followObject,true);
		if (mode != Mode.center)
			followObject.position = new Vector3(followObject.position.x,ninja.transform.position.y,followObject.position.z);
	}
	void OnTriggerEnter2D (Collider2D other){
		following = true;
	}
	void OnTriggerExit2D (Collider2D other){
		following = false;
		cameraFollow.ChangeTarget(ninja.transform,true);
	}
}
