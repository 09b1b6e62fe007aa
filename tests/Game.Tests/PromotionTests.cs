/*
 * Tests promotion and social buttons against the test host's fakes. Host.OpenedURLs records opened
 * links, and UnityAnalytics.Events records sent events. ReplayKit, EasySocial and the sharing
 * binding record their own calls. Popup builds a promo popup with Finnish and English store images
 * and lets a frame pass. The tests cover taking the promotion, the popup's time freeze and its
 * close and promote paths, and the Facebook link with its browser fallback. They also cover the
 * record button, and sharing, rating and level events.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

public class PromotionTests : GameTest
{
	/// <summary>
	/// The sprites are fields so a test can check by reference which one the popup shows.
	/// </summary>
	readonly Sprite english = new Sprite(), finnish = new Sprite();

	PromoPopup Popup()
	{
		PromoPopup popup = new GameObject("Promo Popup").AddComponent<PromoPopup>();
		popup.animator = popup.gameObject.AddComponent<Animator>();
		popup.appstoreImage = popup.gameObject.AddComponent<Image>();
		// Finnish is listed first, yet English is shown, so the image is picked by language and
		// not by position.
		popup.appstoreImages = new[] { new LanguageAndSprite { language = "fi", sprite = finnish }, new LanguageAndSprite { language = "en", sprite = english } };
		Scenes.Frame();
		return popup;
	}

	[Fact]
	public void TakingThePromotionIsSavedAndReportedAndOpensTheStoreAndThePopupThenStaysClosed()
	{
		Application.LoadLevel("Map");
		DataManager.SetHighestLevel(4);
		new GameObject("Analytics").AddComponent<UnityAnalyticsGateway>();
		PromoButton button = new GameObject("Promo Button").AddComponent<PromoButton>();
		button.promoId = "Map";
		Scenes.Frame();

		// Taking the promotion opens PromoButton.url and sends one event carrying highest level 4.
		// It also saves the choice, so SBRPromoPopup turns false. A later popup then starts hidden
		// and never stops time.
		button.OpenPromotion();
		Assert.Equal(new[] { PromoButton.url }, Host.OpenedURLs);
		var e = UnityAnalytics.Events.Single();
		Assert.Equal("Promotion activated: Map", e.name);
		Assert.Equal(4, e.data["Highest Level"]);
		ReloadPrefs();
		Assert.False(DataManager.SBRPromoPopup());

		PromoPopup popup = Popup();
		Assert.False(popup.gameObject.activeSelf);
		Run(1.5f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ThePopupFreezesTimeAfterASecondUntilClosedOrPromoted()
	{
		PromoPopup popup = Popup();
		Assert.True(popup.gameObject.activeSelf);
		Assert.Same(english, popup.appstoreImage.sprite);
		// Time stops between 0.9 s and 1.1 s after the popup opens.
		Run(0.9f);
		Assert.Equal(1, Time.timeScale);
		Run(0.2f);
		Assert.Equal(0, Time.timeScale);

		// CloseWithButton only starts the close animation. Close then restores time and hides the
		// popup, and SBRPromoPopup stays true.
		popup.CloseWithButton();
		Assert.True(popup.animator.IsTriggerSet("Close"));
		// The close animation's event.
		popup.Close();
		Assert.Equal(1, Time.timeScale);
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(DataManager.SBRPromoPopup());

		// Closed before its second, the popup's freeze never comes.
		popup = Popup();
		// Closed at 0.6 s, the popup never stops time.
		Run(0.6f);
		popup.Close();
		Run(1f);
		Assert.Equal(1, Time.timeScale);

		popup = Popup();
		Run(1.1f);
		// Promoting after the freeze restores time, hides the popup and opens the store, and
		// SBRPromoPopup turns false.
		popup.Promote();
		Assert.Equal(1, Time.timeScale);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(new[] { PromoButton.url }, Host.OpenedURLs);
		Assert.False(DataManager.SBRPromoPopup());
	}

	[Fact]
	public void TheFacebookButtonFallsBackToTheBrowserWhenTheAppIsNotLeftWithinASecond()
	{
		FacebookLinkOpener opener = new GameObject("Facebook Button").AddComponent<FacebookLinkOpener>();
		opener.facebookLink = "fb://page";
		opener.browserLink = "https://facebook.example/page";
		// The fallback below still fires while Time.timeScale is 0.
		Time.timeScale = 0;
		Scenes.Frame();

		opener.OpenFacebookPage();
		// The second call, made while the first still waits, opens nothing. Only the app link
		// opens, and about a second later the browser link follows.
		opener.OpenFacebookPage();
		Run(0.9f);
		Assert.Equal(new[] { "fb://page" }, Host.OpenedURLs);
		Run(0.2f);
		Assert.Equal(new[] { "fb://page", "https://facebook.example/page" }, Host.OpenedURLs);

		opener.OpenFacebookPage();
		Scenes.Frame();
		// An application pause within the second cancels the browser fallback.
		opener.SendMessage("OnApplicationPause", true);
		Run(1.5f);
		Assert.Equal(3, Host.OpenedURLs.Count);
		Assert.Equal("fb://page", Host.OpenedURLs.Last());
	}

	[Fact]
	public void TheRecordButtonStartsThenStopsRecordingWithItsSprite()
	{
		ReplayKitRecordButton button = new GameObject("Record Button").AddComponent<ReplayKitRecordButton>();
		button.image = button.gameObject.AddComponent<Image>();
		button.recordSprite = new Sprite();
		button.stopSprite = new Sprite();
		Scenes.Frame();
		Assert.Same(button.recordSprite, button.image.sprite);

		// Each Press toggles recording and swaps the sprite between record and stop.
		button.Press();
		Scenes.Frame();
		Assert.True(ReplayKit.IsRecording());
		Assert.Same(button.stopSprite, button.image.sprite);

		button.Press();
		Scenes.Frame();
		Assert.False(ReplayKit.IsRecording());
		Assert.Same(button.recordSprite, button.image.sprite);
	}

	[Fact]
	public void ShareTheSocialSampleTheRaterAndAPassedLevelReachTheirServices()
	{
		new GameObject("Analytics").AddComponent<UnityAnalyticsGateway>();
		new GameObject("KTAppRater").AddComponent<KTAppRater>().rateURL = "https://store.example/rate";
		new GameObject("Test JS").AddComponent<TestJS>();
		new GameObject("JS Example").AddComponent<JSExample>();
		Scenes.Frame();
		// The share sheet comes with a screenshot attached, and the GUI click at 10, 10 produces
		// one Twitter post.
		new GameObject("Share Button").AddComponent<ShareButton>().Share();
		Host.ClickGUI(new Vector2(10, 10));
		Scenes.Frame();
		AnalyticsEvents.LevelPassed("3");

		Assert.True(VoxelBusters.NativePlugins.NPBinding.Sharing.shownSheets.Single().screenShotAttached);
		Assert.Equal(new[] { "https://store.example/rate" }, Host.OpenedURLs);
		Assert.Equal(("Twitter", "EasySocial post to twitter.", (string)null, (string)null), EasySocial.Posts.Single());
		Assert.Contains("twitter event result: Success", Host.Log);
		var e = UnityAnalytics.Events.Single();
		Assert.Equal("Level Passed", e.name);
		Assert.Equal("3", e.data["Level"]);

		// The screenshot post goes out once this capture is written, not before.
		string screenshot = EasySocial.CompletePathForScreenshot("SS");
		File.Delete(screenshot);
		var sentWithFile = new List<bool>();
		// The handler notes whether the screenshot file exists at the moment the post event fires.
		EasySocial.twitterPostEvent += r => sentWithFile.Add(File.Exists(screenshot));
		// A click right of the screen's middle asks for the screenshot post. After 0.1 s there is
		// exactly one post, sent once the file existed.
		Host.ClickGUI(new Vector2(Screen.width / 2 + 10, 10));
		Run(0.1f);
		Assert.Equal(new[] { true }, sentWithFile);
	}
}
