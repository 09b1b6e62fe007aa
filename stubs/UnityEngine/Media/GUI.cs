// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle, GUIStyleState): nothing is drawn; GUI.Button answers the host's click, label texts are recorded.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		/// <summary>Host: the text of every label drawn since Host.Reset, oldest first.</summary>
		public static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
		static void HostReset() { Labels.Clear(); }

		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }

		/// <summary>True when the host's click for this frame (Host.ClickGUI, read through Host.GUIClick) lies inside position.</summary>
		public static bool Button(Rect position, string text) => Host.GUIClick.HasValue && position.Contains(Host.GUIClick.Value);
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
	}
}
