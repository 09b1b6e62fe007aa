/*
 * Tests the map's language button: each tap moves the TranslationManager, made from a prefab, to
 * the next language that has both a flag and translations, and the button rewrites the level
 * names, loading and to-be-continued texts, swaps the flag sprite and applies that language's font
 * and size multiplier. The choice is saved under "Language" and read when the map loads again.
 * LoadMap builds the button on the map scene and Texts reads back what it shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
	/// <summary>
	/// Fonts and sprites are checked by reference, so each test owns its own.
	/// </summary>
	readonly Font defaultFont = new Font("Default"), finnishFont = new Font("Finnish");
	readonly Sprite english = new Sprite(), swedish = new Sprite(), finnish = new Sprite();

	static Text Label(string key)
	{
		Text text = new GameObject(key).AddComponent<Text>();
		text.text = key;
		return text;
	}

	/// <summary>The map's flag button (flags en, sv, fi; only en and fi ship) over two level names, the loading and the to-be-continued texts.</summary>
	LanguageButton LoadMap(string extraKey = "Level 2")
	{
		Application.LoadLevel("Map");
		GameObject prefab = Host.Prefab("Translation Manager");
		// Only Finnish has font settings; its 1.5 multiplier turns sizes 20, 40 and 30 into 30, 60
		// and 45.
		prefab.AddComponent<TranslationManager>().fontSettings = new[] { new LanguageFontSettings { language = "fi", font = finnishFont, fontSizeMultiplier = 1.5f } };
		LanguageButton button = new GameObject("Language Button").AddComponent<LanguageButton>();
		button.translationManagerPrefab = prefab.transform;
		// Each label starts out showing its own translation key.
		button.levelNameTexts = new[] { Label("Level 1"), Label(extraKey) }.ToList();
		button.loadingScreenText = Label("");
		button.toBeContinuedText = Label("");
		button.defaultFont = defaultFont;
		button.levelFontSize = 20;
		button.loadingFontSize = 40;
		button.toBeContinuedSize = 30;
		button.flags = new[] { Flag("en", english), Flag("sv", swedish), Flag("fi", finnish) };
		button.flagImage = button.gameObject.AddComponent<Image>();
		// One frame lets the button fill the texts in the current language.
		Scenes.Frame();
		return button;
	}

	static LanguageAndSprite Flag(string language, Sprite sprite)
	{
		return new LanguageAndSprite { language = language, sprite = sprite };
	}

	static string[] Texts(LanguageButton button)
	{
		// Order: level names, then the loading text, then the to-be-continued text.
		return button.levelNameTexts.Append(button.loadingScreenText).Append(button.toBeContinuedText).Select(t => t.text).ToArray();
	}

	[Fact]
	public void TappingTheFlagSwitchesTheMapTextsToFinnishAndTheChoiceIsUsedOnTheNextStart()
	{
		LanguageButton button = LoadMap();
		Assert.Equal(new[] { "Level 1", "Level 2", "Loading", "To be continued..." }, Texts(button));
		Assert.Same(english, button.flagImage.sprite);

		button.ChangeLanguage();
		Assert.Equal(new[] { "Taso 1", "Taso 2", "Ladataan", "Jatkuu..." }, Texts(button));
		Assert.Same(finnish, button.flagImage.sprite);

		// The old instance goes away, so the next LoadMap makes a new one that reads the saved
		// language.
		Object.DestroyImmediate(TranslationManager.Instance.gameObject);
		ReloadPrefs();
		button = LoadMap();
		Assert.Equal("fi", TranslationManager.Instance.language);
		Assert.Equal(new[] { "Taso 1", "Taso 2", "Ladataan", "Jatkuu..." }, Texts(button));
		Assert.Same(finnish, button.flagImage.sprite);
	}

	[Fact]
	public void TheFlagCyclesFlaggedSupportedLanguagesWithTheirFontsAndSizesAndShowsMissingKeysAsThemselves()
	{
		LanguageButton button = LoadMap("No Such Key");
		Text level = button.levelNameTexts[0];
		button.ChangeLanguage();
		Assert.Equal("fi", TranslationManager.Instance.language);
		// A key with no translation is shown as the key itself.
		Assert.Equal(new[] { "Taso 1", "No Such Key" }, button.levelNameTexts.Select(t => t.text));
		Assert.Same(finnishFont, level.font);
		Assert.Equal(new[] { 30, 60, 45 }, new[] { level, button.loadingScreenText, button.toBeContinuedText }.Select(t => t.fontSize));

		// Swedish has a flag but no translations, so the cycle goes from Finnish straight back to
		// English.
		button.ChangeLanguage();
		Assert.Equal("en", TranslationManager.Instance.language);
		Assert.Equal("en", PlayerPrefs.GetString("Language"));
		Assert.Same(english, button.flagImage.sprite);
		Assert.Same(defaultFont, level.font);
		Assert.Equal(new[] { 20, 40, 30 }, new[] { level, button.loadingScreenText, button.toBeContinuedText }.Select(t => t.fontSize));
	}
}
