/*
 * Drives the map's shop through clicks and simulated game time. Selector builds a power-up strip
 * backed by a PowerUpManager. ShopMap places that strip in a shop reached through a
 * section-changer button, a cover that moves, an input blocker and a section opener. Each test
 * clicks and runs time, then checks which objects are active, the karma text, the item quantities
 * and the saved prefs. Click presses a component's Button and advances one frame, so the listeners
 * wired in the builders have started before the next check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// The kept PowerUpManager owning power-ups "Power-Up 0".. in these amounts, and a selector strip
	/// with one 100-wide ShopPowerUp per power-up (price 30, at x 0, 200, ..), each with its button.
	/// </summary>
	static ShopPowerUpSelector Selector(params int[] amounts)
	{
		PowerUpManager manager = new GameObject("Power-Up Manager").AddComponent<PowerUpManager>();
		// Each entry gets its own prefab named after its index, so one index links the manager
		// entry, the strip child and the saved key "PowerUp Power-Up 1 Amount" read in the first
		// test.
		manager.ownedPowerUps = amounts.Select((a, i) => new OwnedPowerUp { powerUpPrefab = Host.Prefab("Power-Up " + i).transform, amountOwned = a }).ToArray();
		GameObject strip = Scenes.Rect("Selector", null, Vector3.zero);
		ShopPowerUpSelector selector = strip.AddComponent<ShopPowerUpSelector>();
		for (int i = 0; i < amounts.Length; i++)
		{
			// Children are 200 apart but only 100 wide, so the populator test can tell packed
			// items at 0 and 100 from items left at their 200 spacing.
			GameObject go = Scenes.Rect("Power-Up " + i, strip.transform, new Vector3(i * 200, 0, 0));
			ShopPowerUp powerUp = go.AddComponent<ShopPowerUp>();
			powerUp.price = 30;
			// The shop item and the manager entry share one prefab reference, which is how the
			// karma test reads the owned count back through PowerUpAmount.
			powerUp.powerUpPrefab = manager.ownedPowerUps[i].powerUpPrefab;
			powerUp.rectTransform = go.GetComponent<RectTransform>();
			powerUp.rectTransform.sizeDelta = new Vector2(100, 100);
			powerUp.animator = go.AddComponent<Animator>();
			powerUp.quantityText = go.AddComponent<Text>();
			// This listener is what Click reaches when it presses the item's button.
			go.AddComponent<Button>().onClick.AddListener(powerUp.SelectPowerUp);
		}
		return selector;
	}

	/// <summary>
	/// The map's shop: the karma counter, the map section, the shop (with a selector of the given
	/// amounts), the cover whose mover opens in 1 s (opening from 0.5 s), the input blocker, the
	/// section opener with its shop ninja and the "Shop Button".
	/// </summary>
	sealed class ShopMap
	{
		public readonly GameObject section = new GameObject("Map Section");
		public readonly Shop shop = new GameObject("Shop").AddComponent<Shop>();
		public readonly MapKarmaManager karma = new GameObject("Karma").AddComponent<MapKarmaManager>();
		public readonly MapPieceHider hider = new GameObject("Map Piece Hider").AddComponent<MapPieceHider>();
		public readonly MapInputBlocker blocker = new GameObject("Input Blocker").AddComponent<MapInputBlocker>();
		public readonly MapSectionOpener opener = new GameObject("Section Opener").AddComponent<MapSectionOpener>();
		public readonly Button button = new GameObject("Shop Button").AddComponent<Button>();

		public ShopMap(params int[] amounts)
		{
			Scenes.CreateSoundManager();
			karma.karmaText = karma.gameObject.AddComponent<Text>();
			// The counter moves toward the new value gradually: with this speed, a 30-karma
			// purchase still shows between 71 and 99 after 0.2 s, and it settles at 70 within the
			// next second.
			karma.animationSpeed = 50;
			shop.powerUpSelector = Selector(amounts);
			shop.powerUpSelector.transform.parent = shop.transform;

			PlatformMover mover = hider.gameObject.AddComponent<PlatformMover>();
			mover.moveAtStart = false;
			mover.offset = Vector3.up;
			// The cover's motion runs from 0 to 1 over one second, and openingTime is 0.5. So the
			// hider is still appearing at 0.4 s, opening at 0.6 s and idle by 1.1 s, which the
			// swap test checks.
			mover.motion = Scenes.Ticker(new Keyframe(0, 0), new Keyframe(1, 1));
			hider.gameObject.AddComponent<MapHiderStateController>().openingTime = 0.5f;
			blocker.gameObject.AddComponent<Image>();
			blocker.mapPieceHider = hider;

			// The opener sits at x -20, so the swap test can see the shop ninja start on it and
			// later reach the origin.
			opener.transform.position = new Vector3(-20, 0, 0);
			opener.shopNinja = new GameObject("Shop Ninja").transform;
			opener.mapInputBlocker = blocker;
			opener.mapPieceHider = hider;
			opener.scrollMovers = new[] { mover };

			MapSectionChangerButton changer = button.gameObject.AddComponent<MapSectionChangerButton>();
			changer.openingObject = shop.gameObject;
			changer.closingObject = section;
			changer.mapSectionOpener = opener;
			changer.animator = button.gameObject.AddComponent<Animator>();
			button.onClick.AddListener(changer.Activate);
			// This first frame lets the new components start up before any test reads or clicks
			// them.
			Scenes.Frame();
		}

		public ShopPowerUp PowerUp(int i)
		{
			// The index follows the selector's powerUps list, whose order matches the amounts
			// passed in, as the populator test shows.
			return shop.powerUpSelector.powerUps[i];
		}
	}

	static void Click(Component button)
	{
		// The frame after the press lets whatever the listener started take its first step before
		// the caller checks state.
		button.GetComponent<Button>().OnPointerClick(null);
		Scenes.Frame();
	}

	[Fact]
	public void OpeningTheShopAndSelectingAPowerUpTwiceBuysItWithKarma()
	{
		ShopMap map = new ShopMap(0, 0);
		Click(map.button);
		// 1.5 s is more than the cover's one-second motion, so the sections have swapped and the
		// blocker's image is off again.
		Run(1.5f);
		Assert.True(map.shop.gameObject.activeSelf);
		Assert.False(map.section.activeSelf);
		Assert.False(map.blocker.GetComponent<Image>().enabled);

		ShopPowerUp powerUp = map.PowerUp(1);
		Click(powerUp);
		Run(1);
		// Power-up 1 sits at x 200, so bringing it to the strip's origin moves the strip to -200.
		// The first click only selects it, so the quantity stays 0.
		Assert.Equal(-200, map.shop.powerUpSelector.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal("0", powerUp.quantityText.text);

		Click(powerUp);
		Run(0.2f);
		// The second click buys: the price of 30 takes the starting karma to 70. At 0.2 s the
		// counter is still between the old value and the new one.
		Assert.InRange(int.Parse(map.karma.karmaText.text), 71, 99);
		Run(1);
		Assert.Equal("70", map.karma.karmaText.text);
		Assert.Equal("1", powerUp.quantityText.text);
		// Only the bought item changes; power-up 0 still shows 0.
		Assert.Equal("0", map.PowerUp(0).quantityText.text);
		// Reading the values back after ReloadPrefs checks that the purchase reached the saved
		// prefs.
		ReloadPrefs();
		Assert.Equal(70, DataManager.GetKarma());
		Assert.Equal(1, PlayerPrefs.GetInt("PowerUp Power-Up 1 Amount"));
	}

	[Fact]
	public void WithoutEnoughKarmaNothingIsBought()
	{
		// 20 karma is below the price of 30. The shop is activated directly, which skips the cover
		// sequence.
		DataManager.SetKarma(20);
		ShopMap map = new ShopMap(2);
		map.shop.gameObject.SetActive(true);
		Click(map.PowerUp(0));
		Click(map.PowerUp(0));
		Run(1);
		Assert.Equal("20", map.karma.karmaText.text);
		Assert.Equal(20, DataManager.GetKarma());
		Assert.Equal("2", map.PowerUp(0).quantityText.text);
		// Both the shown quantity and the manager's count stay at 2.
		Assert.Equal(2, PowerUpManager.PowerUpAmount(map.PowerUp(0).powerUpPrefab));
	}

	[Fact]
	public void TheSectionsSwapOnlyOnceTheCoverIsOpening()
	{
		ShopMap map = new ShopMap();
		Assert.Equal(map.opener.transform.position, map.opener.shopNinja.position);
		Click(map.button);
		// At 0.4 s the cover is still appearing: nothing has swapped yet, and the blocker's image
		// keeps input off the map.
		Run(0.4f);
		Assert.Equal(MapPieceHider.State.appearing, map.hider.CurrentState);
		Assert.False(map.shop.gameObject.activeSelf);
		Assert.True(map.section.activeSelf);
		Assert.True(map.blocker.GetComponent<Image>().enabled);

		Run(0.2f);
		// Once the motion passes openingTime 0.5, the sections swap and the ninja moves to the
		// origin while the blocker is still on.
		Assert.Equal(MapPieceHider.State.opening, map.hider.CurrentState);
		Assert.True(map.shop.gameObject.activeSelf);
		Assert.False(map.section.activeSelf);
		Assert.Equal(Vector3.zero, map.opener.shopNinja.position);
		Assert.True(map.blocker.GetComponent<Image>().enabled);

		Run(0.5f);
		// By 1.1 s the one-second motion is over, so the hider is idle and the blocker lets input
		// through.
		Assert.Equal(MapPieceHider.State.idle, map.hider.CurrentState);
		Assert.False(map.blocker.GetComponent<Image>().enabled);
	}

	[Fact]
	public void ThePopulatorShowsOnlyOwnedPowerUpsSideBySide()
	{
		// Amounts 0, 2, 0, 1 mean only items 1 and 3 are owned.
		ShopPowerUpSelector selector = Selector(0, 2, 0, 1);
		selector.gameObject.AddComponent<PowerUpSelectorPopulator>().powerUpSelector = selector;
		Scenes.Frame();
		Assert.Equal(new[] { false, true, false, true }, selector.powerUps.Select(p => p.gameObject.activeSelf));
		// The shown items are packed at 0 and 100, the item width, rather than left at 200 and
		// 600.
		Assert.Equal(0, selector.powerUps[1].rectTransform.anchoredPosition.x);
		Assert.Equal(100, selector.powerUps[3].rectTransform.anchoredPosition.x);
	}
}
