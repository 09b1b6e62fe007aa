// Stand-in for the Unity engine's rendering types (Renderer, SpriteRenderer, Sprite, Material, Texture, Texture2D, RenderTexture, Font, TextMesh, Gizmos): they keep what is set on them and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;

		/// <summary>This renderer's own copy of its material (made on first read, as in Unity), so changes
		/// don't reach other renderers or the renderer it was instantiated from.</summary>
		public Material material
		{
			get
			{
				if (m_Material == null || m_Material.instanceOwner != this)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material();
					m_Material.instanceOwner = this;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		internal Renderer instanceOwner;

		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		/// <summary>White until set.</summary>
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class RenderTexture : Texture { }

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public enum TextAnchor { UpperRight }

	public class TextMesh : Component
	{
		public string text { get; set; } = "Hello World";
	}

	/// <summary>Editor gizmos: the settings are kept, nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
