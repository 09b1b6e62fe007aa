/*
 * In Start, builds one TransformLocalInfo for each direct child. ResetLocals writes each entry's
 * stored local position and rotation back onto its transform. Only direct children are covered,
 * and ResetLocals has nothing to restore before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPositionResetter : MonoBehaviour {
	public List<TransformLocalInfo> localInfos;

	void Start() {
		localInfos = new List<TransformLocalInfo>();

		foreach (Transform t in transform) {
			localInfos.Add(new TransformLocalInfo(t));
		}
	}

	public void ResetLocals() {
		for (int i = 0; i < localInfos.Count; i++) {
			Transform t = localInfos[i].transform;
			t.localPosition = localInfos[i].localStartPosition;
			t.localRotation = localInfos[i].localStartRotation;
		}
	}
}
