using UnityEngine;

/// <summary>
/// Font for one language (for scripts the default font lacks) and the scale for its text sizes.
/// </summary>
[System.Serializable]
public class LanguageFontSettings
{
	public string language;
	public Font font;
	public float fontSizeMultiplier = 1.0f;
}
