// Stand-in for the Unity engine's Camera (orthographic screen/viewport/world maths, no rendering).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;

		/// <summary>The enabled camera tagged "MainCamera" on an active scene object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.SceneObjects(typeof(Camera)))
					if (o is Camera c && c.isEnabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>Width over height of the camera's part of the screen.</summary>
		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

		/// <summary>
		/// Always an orthographic projection, which is what Unity does only when the camera is
		/// orthographic; this stub has no perspective mode and no field of view.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(
			(s.x - rect.x * Screen.width) / (rect.width * Screen.width), (s.y - rect.y * Screen.height) / (rect.height * Screen.height), s.z));
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}
	}
}
