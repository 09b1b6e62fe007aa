// Stand-in for the Unity engine's Transform and RectTransform (plain hierarchy maths, no rendering).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lpos, lscale = Vector3.one;
		internal Quaternion lrot = Quaternion.identity;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }

		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale);

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(lpos, lrot, lscale);
				return parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = lpos + lrot * Vector3.Scale(lscale, p);
			return parentT == null ? p : parentT.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(lrot) * (p - lpos), lscale);
		}
		static Vector3 Divide(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

		/// <summary>Rotates about the object's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) => lrot = lrot * Quaternion.Euler(eulerAngles);

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == (object)parentT) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				lscale = value == null ? scale : Divide(scale, value.lossyScale);
				Engine.Changed(gameObject);
			}
		}

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		/// <summary>Child by name (inactive ones too).</summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		/// <summary>
		/// Find matches only a direct child's whole name, so a name with '/' separators finds
		/// nothing here, while Unity's Transform.Find follows such a name as a path through
		/// grandchildren.
		/// </summary>
		public Transform FindChild(string name) => Find(name);

		internal void MakeRect()
		{
			var r = new RectTransform { gameObject = gameObject, lpos = lpos, lrot = lrot, lscale = lscale, parentT = parentT };
			r.children.AddRange(children);
			foreach (Transform c in children) c.parentT = r;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			gameObject.components[0] = r;
			gameObject.transform = r;
			destroyed = true;
		}
	}

	/// <summary>Anchors and pivot are taken as the parent's centre, so anchoredPosition is localPosition's x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(lpos.x, lpos.y); }
			set { lpos = new Vector3(value.x, value.y, lpos.z); }
		}
	}
}
