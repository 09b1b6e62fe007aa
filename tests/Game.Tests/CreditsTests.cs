/*
 * Checks that killing a spawned CreditsMuro in a Finnish-language Credits scene puts up its
 * credits line where it died. The title is expected to be translated and drawn in the Finnish font
 * at a scaled size. The enemy is expected back in the spawner's pool afterwards. CreditsMuroPrefab
 * builds the enemy prefab together with a pooler of text lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : GameTest
{
	[Fact]
	public void KillingACreditsEnemyPutsUpItsLineTranslatedInTheLanguagesFontAndGoesBackToThePool()
	{
		Font finnishFont = new Font("Finnish");
		// Set before the scene loads so that the language is already "fi" when the translation
		// manager starts.
		PlayerPrefs.SetString("Language", "fi");
		Host.RegisterScene("Credits", () =>
		{
			Scenes.CreateLevel(30);
			TranslationManager translation = new GameObject("Translation Manager").AddComponent<TranslationManager>();
			translation.fontSettings = new[] { new LanguageFontSettings { language = "fi", font = finnishFont, fontSizeMultiplier = 1.5f } };
			Scenes.CreateSpawner(new Vector3(5, 0.5f, 0), CreditsMuroPrefab());
		});
		Application.LoadLevel("Credits");
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		Run(0.5f);
		CreditsMuro muro = (CreditsMuro)spawner.Spawns[0];
		ClickAt(muro.transform.position);
		Run(1);

		CreditsText line = Object.FindObjectOfType<CreditsText>();
		// The title is expected to be translated, while the name line stays as written.
		Assert.Equal("Ohjelmointi", line.titleText.text);
		Assert.Equal("Second line", line.nameText.text);
		Assert.Same(finnishFont, line.titleText.font);
		// The prefab's font size of 20 times the 1.5 multiplier gives 30.
		Assert.Equal(30, line.titleText.fontSize);
		Assert.InRange(Vector3.Distance(line.transform.position, muro.transform.position), 0, 0.01f);
		// Four more seconds, after which the enemy must be ready for the pool and parented back
		// under it.
		Run(4);
		Assert.True(muro.ReadyForPull);
		Assert.Equal(spawner.pool.transform, muro.transform.parent);
	}

	/// <summary>
	/// A CreditsMuro enemy titled "Programming" and named "Second line", with a pooler of credits
	/// lines (title text size 20).
	/// </summary>
	static Transform CreditsMuroPrefab()
	{
		CreditsMuro muro = Scenes.CreateEnemy<CreditsMuro>(Host.Prefab("Credits Muro"));
		muro.titleText = "Programming";
		muro.nameText = "Second line";
		muro.hasChildPoolers = true;
		muro.creditsTextPooler = Scenes.Obj("Credits Text Pooler", muro.transform).AddComponent<Pooler>();

		GameObject text = Host.Prefab("Credits Text");
		CreditsText line = text.AddComponent<CreditsText>();
		line.titleText = Scenes.Obj("Title", text.transform).AddComponent<Text>();
		line.titleText.fontSize = 20;
		line.nameText = Scenes.Obj("Name", text.transform).AddComponent<Text>();
		// The pooler hands out copies of the Credits Text prefab.
		muro.creditsTextPooler.poolPrefab = text.transform;
		return muro.transform;
	}
}
