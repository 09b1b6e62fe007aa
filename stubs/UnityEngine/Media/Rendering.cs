// Stand-in for the Unity engine's rendering types (Renderer, SpriteRenderer, Sprite, Material, Shader, Texture, Texture2D, RenderTexture, Font, TextMesh, Gizmos): they keep what is set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		/// <summary>No camera culling here: a renderer is visible while enabled on an active object.</summary>
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		/// <summary>This renderer's own copy of its material (made on first read, as in Unity), so changes
		/// don't reach other renderers or the renderer it was instantiated from.</summary>
		public Material material
		{
			get
			{
				if (m_Material == null || m_Material.instanceOwner != this)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material((Shader)null);
					m_Material.instanceOwner = this;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		/// <summary>World box: the sprite's box, scaled and moved by the transform (rotation ignored).</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(b.center, s), Vector3.Scale(b.size, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z))));
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
		/// <summary>Pivot in pixels from the rect's bottom-left corner.</summary>
		public Vector2 pivot { get; set; } = new Vector2(50, 50);
		public float pixelsPerUnit { get; set; } = 100;

		public Bounds bounds
		{
			get
			{
				Vector2 size = rect.size / pixelsPerUnit;
				Vector2 c = (rect.size / 2f - pivot) / pixelsPerUnit;
				return new Bounds(c, size);
			}
		}

		/// <summary>pivot is normalised (0..1) as in Unity's Sprite.Create.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
			=> new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit };
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>Every name is found (one shader object per name).</summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Renderer instanceOwner;

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		/// <summary>"_Color"; white until set.</summary>
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float f; return floats.TryGetValue(property, out f) ? f : 0f; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public bool HasProperty(string property) => colors.ContainsKey(property) || floats.ContainsKey(property) || textures.ContainsKey(property);
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAlignment { Left, Center, Right }

	public class TextMesh : Component
	{
		public string text { get; set; } = "Hello World";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1;
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}

	/// <summary>Editor gizmos: the settings are kept, nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
