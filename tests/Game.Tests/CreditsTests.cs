using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : GameTest
{
	[Fact]
	public void KillingACreditsEnemyPutsUpItsLineTranslatedInTheLanguagesFontAndGoesBackToThePool()
	{
		Font finnishFont = new Font("Finnish");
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
		Assert.Equal("Ohjelmointi", line.titleText.text);
		Assert.Equal("Second line", line.nameText.text);
		Assert.Same(finnishFont, line.titleText.font);
		Assert.Equal(30, line.titleText.fontSize);
		Assert.InRange(Vector3.Distance(line.transform.position, muro.transform.position), 0, 0.01f);
		Run(4);
		Assert.True(muro.ReadyForPull);
		Assert.Equal(spawner.pool.transform, muro.transform.parent);
	}

	/// <summary>
	/// A CreditsMuro titled "Programming" and named "Second line", its body and boxes like the example's
	/// patrolling enemy, with a pooler of credits lines (title text size 20).
	/// </summary>
	static Transform CreditsMuroPrefab()
	{
		GameObject go = Host.Prefab("Credits Muro");
		go.layer = Scenes.EnemyLayer;
		go.AddComponent<Rigidbody2D>().fixedAngle = true;
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1);
		foreach (string box in new[] { "Hit Box", "Ninja Damage Box" })
			Child(box, go.transform).AddComponent<BoxCollider2D>().isTrigger = true;
		CreditsMuro muro = go.AddComponent<CreditsMuro>();
		muro.titleText = "Programming";
		muro.nameText = "Second line";
		muro.hasChildPoolers = true;
		muro.creditsTextPooler = Child("Credits Text Pooler", go.transform).AddComponent<Pooler>();

		GameObject text = Host.Prefab("Credits Text");
		CreditsText line = text.AddComponent<CreditsText>();
		line.titleText = Child("Title", text.transform).AddComponent<Text>();
		line.titleText.fontSize = 20;
		line.nameText = Child("Name", text.transform).AddComponent<Text>();
		muro.creditsTextPooler.poolPrefab = text.transform;
		return go.transform;
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.layer = parent.gameObject.layer;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}
