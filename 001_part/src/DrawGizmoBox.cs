/*
 * In the editor, draws a wire outline of this object's BoxCollider2D, or of its CircleCollider2D
 * if it has no box, in the chosen color.
 */
using UnityEngine;

public class DrawGizmoBox : MonoBehaviour {
	public Color color = Color.white;

	void OnDrawGizmos() {
		// A box collider takes priority, so only one shape is drawn.
		if (GetComponent<BoxCollider2D>()) {
			DrawBox();
		
		} else if (GetComponent<CircleCollider2D>()) {
			DrawCircle();
		}
	}

	void DrawCircle() {
		CircleCollider2D circle = GetComponent<CircleCollider2D>();
		
		Gizmos.color = color;
		// With this matrix, the collider's local center and size place the outline in world space.
		Gizmos.matrix = transform.localToWorldMatrix;

		Gizmos.DrawWireSphere(Vector3.zero + (Vector3.right * circle.center.x) + (Vector3.up * circle.center.y), circle.radius);
	}
		
	void DrawBox() {
		Gizmos.color = color;
		Gizmos.matrix = transform.localToWorldMatrix;

		BoxCollider2D box = GetComponent<BoxCollider2D>();
		Gizmos.DrawWireCube(Vector3.zero + new Vector3(box.center.x, box.center.y, 0), box.size);
	}
}
