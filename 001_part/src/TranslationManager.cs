using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

/// <summary>
/// Kept across scenes over SmartLocalization: the current language (the saved one at start, else
/// English), key to text, and the language's font and text size.
/// </summary>
public class TranslationManager : MonoBehaviour 
{
	private const string defaultLanguage = "en";
	
	private static TranslationManager instance;
	
	/// <summary>
	/// Languages without an entry use the default font and sizes.
	/// </summary>
	public LanguageFontSettings[] fontSettings = new LanguageFontSettings[0];
	
	private string currentLanguage;
	private LanguageFontSettings currentFontSettings;
	
	public static bool HasInstance 
	{
		get { return instance; }
	}
	
	/// <summary>
	/// A manager in the scene is woken early if needed; with none a plain one is made.
	/// </summary>
	public static TranslationManager Instance 
	{
		get 
		{
			if(!instance)
			{
				TranslationManager manager = FindObjectOfType<TranslationManager>();
				if(!manager)
				{
					manager = new GameObject ("Translation Manager").AddComponent<TranslationManager>();
				}
				manager.BecomeInstance ();
			}
			return instance;
		}
	}
	
	public string language 
	{
		get { return currentLanguage; }
	}
	
	/// <summary>
	/// Null when the language uses the default font.
	/// </summary>
	public LanguageFontSettings FontSettings 
	{
		get { return currentFontSettings; }
	}
	
	void Awake ()
	{
		if(instance && instance != this)
		{
			Destroy (gameObject);
			return;
		}
		BecomeInstance ();
	}
	
	void BecomeInstance ()
	{
		if(instance == this)
		{
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		
		string saved = DataManager.GetLanguage ();
		ChangeLanguage (IsSupported (saved) ? saved : defaultLanguage);
	}
	
	/// <summary>
	/// An unsupported code leaves the language as it was.
	/// </summary>
	public void ChangeLanguage (string languageCode)
	{
		if(!IsSupported (languageCode))
		{
			return;
		}
		LanguageManager.Instance.ChangeLanguage (languageCode);
		currentLanguage = languageCode;
		currentFontSettings = null;
		for (int i = 0; i < fontSettings.Length; i++) 
		{
			if(fontSettings[i].language == languageCode)
			{
				currentFontSettings = fontSettings[i];
				break;
			}
		}
	}
	
	static bool IsSupported (string languageCode)
	{
		List<SmartCultureInfo> languages = LanguageManager.Instance.GetSupportedLanguages ();
		for (int i = 0; i < languages.Count; i++) 
		{
			if(languages[i].languageCode == languageCode)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// A key with no text in the current language is shown as itself.
	/// </summary>
	public static string GetTranslation (string key)
	{
		if(string.IsNullOrEmpty (key) || Instance.language == null)
		{
			return key;
		}
		string text = LanguageManager.Instance.GetTextValue (key);
		return string.IsNullOrEmpty (text) ? key : text;
	}
	
	/// <summary>
	/// The base size scaled by the language's font settings, rounded.
	/// </summary>
	public static int GetFontSize (int baseSize)
	{
		LanguageFontSettings settings = Instance.FontSettings;
		if(settings == null)
		{
			return baseSize;
		}
		return Mathf.RoundToInt (baseSize * settings.fontSizeMultiplier);
	}
}
