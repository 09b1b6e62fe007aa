/*
 * Lets the player cycle through the languages that have both a flag and SmartLocalization support,
 * and retranslates a fixed set of UI texts. Awake makes sure a TranslationManager exists and
 * builds the language list. It also maps each text to its translation key and finds the index of
 * the current language. Each language change advances that index, updates TranslationManager,
 * texts, fonts and flag, and stores the choice in DataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class LanguageAndSprite
{
	public string language;
	public Sprite sprite;
}

public class LanguageButton : MonoBehaviour 
{
	public Transform translationManagerPrefab;
	public string loadingKey = "Loading";
	public List<Text> levelNameTexts;
	public Font defaultFont;
	
	public Text loadingScreenText;
	
	public string toBeContinuedKey = "To be continued...";
	public Text toBeContinuedText;
	
	public int levelFontSize;
	public int loadingFontSize;
	public int toBeContinuedSize;
	
	private List<string> languages;
	public LanguageAndSprite[] flags;
	
	public Image flagImage;
	
	private Dictionary<Text, string> textKeys;
	
	private int languageIndex;

	void Awake()
	{
		if(!TranslationManager.HasInstance)
		{
			Instantiate(translationManagerPrefab);
		}

		languages = new List<string>();
		var allLanguages = SmartLocalization.LanguageManager.Instance.GetSupportedLanguages();
		
		// The list follows the order of the flags, and it leaves out flags whose language is not
		// supported.
		for (int i = 0; i < flags.Length; i++) 
		{
			for (int j = 0; j < allLanguages.Count; j++) 
			{
				if(allLanguages[j].languageCode == flags[i].language)
				{
					languages.Add(allLanguages[j].languageCode);
					break;
				}
			}
		}

		textKeys = new Dictionary<Text, string>();
		
		for (int i = 0; i < levelNameTexts.Count; i++) 
		{
			// Each level name label uses its text from the scene as its translation key, so this
			// must run before any translation overwrites it.
			textKeys[levelNameTexts[i]] = levelNameTexts[i].text;
		}
		
		textKeys[loadingScreenText] = loadingKey;
		textKeys[toBeContinuedText] = toBeContinuedKey;
		
		// If the current language is not in the list, languageIndex keeps its default of 0.
		for (int i = 0; i < languages.Count; i++) 
		{
			if(languages[i] == TranslationManager.Instance.language)
			{
				languageIndex = i;
				break;
			}
		}

		ApplyFlag();
		ApplyLanguage();
	}

	public void ChangeLanguage ()
	{
		languageIndex++;
		// Wraps around, so with three languages the index goes 0, 1, 2, 0.
		if(languageIndex >= languages.Count)
		{
			languageIndex = 0;
		}

		TranslationManager.Instance.ChangeLanguage(languages[languageIndex]);
		ApplyLanguage ();
		ApplyFlag();
		DataManager.SetLanguage (TranslationManager.Instance.language);
	}

	void ApplyLanguage ()
	{
		for (int i = 0; i < levelNameTexts.Count; i++) 
		{
			ApplyLanguageOnText(levelNameTexts[i]);
		}
		ApplyLanguageOnText(loadingScreenText);
		ApplyLanguageOnText(toBeContinuedText);
	}

	void ApplyLanguageOnText (Text text)
	{
		text.text = TranslationManager.GetTranslation(textKeys[text]);
		// The base size is loadingFontSize for the loading text and levelFontSize for every other
		// text; the next check replaces it with toBeContinuedSize for that one text.
		text.fontSize = (text == loadingScreenText ? loadingFontSize : levelFontSize);
		if(text == toBeContinuedText)
		{
			text.fontSize = toBeContinuedSize;
		}
		if (TranslationManager.Instance.FontSettings == null)
		{
			text.font = defaultFont;
		}
		else
		{
			text.font = TranslationManager.Instance.FontSettings.font;
			// With language font settings, the base size is passed through GetFontSize; without
			// them, defaultFont is used at the base size.
			text.fontSize = TranslationManager.GetFontSize(text.fontSize);
		}
	}
	
	void ApplyFlag()
	{
		// The loop does not stop at a match, so when several flags share a language, the last one
		// wins.
		for (int i = 0; i < flags.Length; i++) 
		{
			if(flags[i].language == TranslationManager.Instance.language)
			{
				flagImage.sprite = flags[i].sprite;
			}
		}
	}
}
