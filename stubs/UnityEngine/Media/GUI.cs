// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, GUIContent, GUISkin): nothing is drawn; GUI.Button answers the host's click, label texts are recorded.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		/// <summary>Host: the text of every label drawn since Host.Reset, oldest first.</summary>
		public static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
		static void HostReset() { Labels.Clear(); }

		public static void Label(Rect position, string text) { Labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
		public static void Label(Rect position, GUIContent content) { Labels.Add(content.text); }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }

		/// <summary>True when the host's click for this frame (Host.ClickGUI, read through Host.GUIClick) lies inside position.</summary>
		public static bool Button(Rect position, string text) { return Clicked(position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(position); }
		public static bool Button(Rect position, GUIContent content) { return Clicked(position); }
		public static bool Button(Rect position, Texture image) => Clicked(position);

		static bool Clicked(Rect position) => enabled && Host.GUIClick.HasValue && position.Contains(Host.GUIClick.Value);
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
			alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}

		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; } = true;

		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}

	public class GUIContent
	{
		public string text { get; set; } = "";
		public Texture image { get; set; }
		public string tooltip { get; set; } = "";

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUISkin : Object
	{
		public Font font { get; set; }
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
	}
}
