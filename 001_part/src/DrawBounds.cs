/*
 * Draws the attached BoxCollider2D's bounds in the scene view as two wire cubes, one full size and
 * one sized by the half-extents.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawBounds : MonoBehaviour {
	
	void OnDrawGizmos () {
		
		BoxCollider2D boxCollider2d = GetComponent<BoxCollider2D>();
		if (!boxCollider2d)
			return;

		Gizmos.DrawWireCube (boxCollider2d.bounds.center, boxCollider2d.bounds.size);
		Gizmos.DrawWireCube (boxCollider2d.bounds.center, boxCollider2d.bounds.extents);
	}
}
