/*
 * A pooled credits entry. Only the title is translated, and when translation font settings exist
 * the title also gets that font and an adjusted size.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsText : Poolable 
{
	public Text titleText;
	public Text nameText;
	
	public void Setup(string title, string name)
	{
		titleText.text = title;
		nameText.text = name;
		titleText.text = TranslationManager.GetTranslation(titleText.text);
		
		if(TranslationManager.Instance.FontSettings != null)
		{
			titleText.font = TranslationManager.Instance.FontSettings.font;
			titleText.fontSize = TranslationManager.GetFontSize(titleText.fontSize);
		}
	}
}
