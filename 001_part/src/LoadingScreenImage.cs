/*
 * Marks a loading image and the transform its text is moved under.
 */
using UnityEngine;

public class LoadingScreenImage : MonoBehaviour {
	public Transform textPositionObject;
}
