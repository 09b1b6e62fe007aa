using UnityEngine;

/// <summary>
/// A transform's local position and rotation as they were when this was made.
/// </summary>
[System.Serializable]
public class TransformLocalInfo
{
	public Transform transform;
	public Vector3 localStartPosition;
	public Quaternion localStartRotation;
	
	public TransformLocalInfo(Transform t)
	{
		transform = t;
		localStartPosition = t.localPosition;
		localStartRotation = t.localRotation;
	}
}
