// [gear] The hub's gear pages: browse and equip guns and gear; unlock them with gold, ad points or a purchase;
// the no-gold tip and the coin shop. Billing stays unpaid unless a test switches the stand-in store to paid.
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// Tests of the hub's gear pages. Each test goes home, opens a page from its hub button, steps the
/// carousel with the right arrow, then taps buttons and checks the printed view tree together with
/// the profile and the item data.
/// </summary>
public class GearTests : GameTest
{
	/// <summary>
	/// This is the path prefix that every page, button and display path below is built on.
	/// </summary>
	const string Hub = "UIRoot/HomeSceneMainMenuView/";

	// Opens a gear page from the hub and taps its right arrow that many times; returns the page's lower part.
	string OpenPage(string page, int right)
	{
		// The page name serves both as the hub button suffix and as the page's child. Each
		// right-arrow tap moves one item, so OpenPage("gun", 5) taps five times.
		Run("tap " + Hub + "Button_" + page, "wait 1");
		for (int i = 0; i < right; i++) Run("tap " + Hub + page + "/bg_down/scrollrect/right_arrow", "wait 1");
		// The returned path ends in a slash, so callers append child names directly.
		return Hub + page + "/bg_down/";
	}

	/// <summary>
	/// Read on every use, so after NewWorld this is the profile loaded from the save.
	/// </summary>
	static Profile Profile { get { return GameData.Instance.profileList[0]; } }

	[Fact]
	public void ChoosingAnotherGunEquipsItAlsoAfterARestart()
	{
		GoHome();
		string page = OpenPage("gun", 0);
		// A drag on the carousel from the third item to the first brings the third to the middle.
		string items = page + "scrollrect/mask/Panel/gun_item(Clone)";
		// "#3" and "#1" pick among the same-named clones. Pressing on the third and releasing on
		// the first drags it to the middle.
		Run("press " + items + "#3", "wait 0.2", "release " + items + "#1", "wait 2");
		Assert.Contains("Text \"Shotgun\"", Run("show " + page + "power"));
		// The coin tap buys the shotgun first; as the gold test shows, choose becomes tappable
		// only once an item is owned.
		Run("tap " + page + "button_coin", "tap " + page + "button_choose", "wait 1");
		Assert.Equal("1003", Profile.WeaponId[0]);
		// The chosen gun's button turns grey and disabled with localized text "10".
		Assert.Contains("button_choose sprite \"btn_gray\" fill 1 disabled\n    Text \"" + LTLocalization.GetText("10") + "\"", Run("show " + page));

		// After a restart, the same gun is shown and already chosen, so both the choice and the
		// purchase were saved.
		NewWorld();
		GoHome();
		Assert.Equal("1003", Profile.WeaponId[0]);
		string shown = Run("show " + OpenPage("gun", 0));
		Assert.Contains("Text \"Shotgun\"", shown);
		Assert.Contains("button_choose sprite \"btn_gray\" fill 1 disabled", shown);
	}

	[Fact]
	public void AGunComposedAfterThePageOpenedLeavesTheShownGunTheOneChosen()
	{
		GoHome();
		// 1007 is owned before the page first opens, and 1006 only afterwards. At the fifth step
		// the page still shows Minigun, and choosing it equips 1007.
		GameData.Instance.weaponDataDictionary["1007"].Own = true;
		OpenPage("gun", 0);
		GameData.Instance.weaponDataDictionary["1006"].Own = true; // as the bag's compose does
		string page = OpenPage("gun", 5);
		Assert.Contains("Text \"Minigun\"", Run("show " + page + "power"));
		Run("tap " + page + "button_choose", "wait 1");
		Assert.Equal("1007", Profile.WeaponId[0]);
	}

	[Fact]
	public void UnlockingWithGoldLowersTheGoldAndMakesTheItemChoosable()
	{
		GoHome();
		string page = OpenPage("helmet", 1);
		// The helmet at step 1 costs 200, so the default 500 gold drops to 300.
		Assert.Contains("button_coin fill 1 interactable\n    Text \"200\"", Run("show " + page));
		Run("tap " + page + "button_coin", "wait 1");
		Assert.Equal(300, Profile.Gold);
		Assert.True(GameData.Instance.equipDataDictionary["202"].Own);
		string shown = Run("show " + page);
		Assert.Contains("button_choose sprite \"btn_red\" fill 1 interactable", shown);
		// Once the item is owned, the coin button is no longer shown.
		Assert.DoesNotContain("button_coin", shown);
		Run("tap " + page + "button_choose");
		Assert.Equal("202", Profile.EquipId[0]);
	}

	[Fact]
	public void TooLittleGoldOpensTheTipThatLeadsToTheShop()
	{
		GoHome();
		string page = OpenPage("gun", 5);
		// The gun at step 5 costs more than the 500 held, so the tap opens the no-gold tip and
		// gold is unchanged.
		Run("tap " + page + "button_coin", "wait 1");
		Assert.Contains("\n  NoGoldTipView\n", Run("show UIRoot"));
		Assert.Equal(500, Profile.Gold);
		Run("tap UIRoot/NoGoldTipView/bg/cancel", "wait 1");
		Assert.DoesNotContain("NoGoldTipView", Run("show UIRoot"));

		// Confirming in the tip opens the shop. Closing the shop also leaves the tip closed, and
		// 1007 stays unowned.
		Run("tap " + page + "button_coin", "wait 1", "tap UIRoot/NoGoldTipView/bg/confirm", "wait 1");
		Assert.Contains("\n  Shop\n", Run("show UIRoot"));
		Run("tap UIRoot/Shop/Shop/Button_close", "wait 1");
		string shown = Run("show UIRoot");
		Assert.DoesNotContain("Shop", shown);
		Assert.DoesNotContain("NoGoldTipView", shown);
		Assert.False(GameData.Instance.weaponDataDictionary["1007"].Own);
	}

	[Fact]
	public void AdPointsUnlockWhenThereAreEnoughAndTheButtonStaysGreyOtherwise()
	{
		GoHome();
		string page = OpenPage("gun", 3);
		Button ads = Host.Find(page + "button_ads").GetComponent<Button>();
		// Two watched ads are needed. Before each one the button is grey and the tap is refused as
		// not interactable.
		for (int watched = 0; watched < 2; watched++)
		{
			Assert.Contains("tap: " + page + "button_ads is not interactable", Run("tap " + page + "button_ads"));
			Assert.Equal("btn_gray", ads.image.sprite.name);
			Run("tap " + Hub + "AdsDisplay/Button_watch", "wait 1");
		}
		Assert.Equal("btn_red", ads.image.sprite.name);
		// Unlocking spends the ad points down to 0 and makes 1004 owned and choosable.
		Run("tap " + page + "button_ads", "wait 1");
		Assert.Equal(0, Profile.AdsCount);
		Assert.True(GameData.Instance.weaponDataDictionary["1004"].Own);
		Assert.Contains("button_choose sprite \"btn_red\" fill 1 interactable", Run("show " + page));
	}

	[Fact]
	public void TheShopListsSixPacksWithTheirPriceTagsAndAPurchaseEndsUnpaid()
	{
		GoHome();
		Run("tap " + Hub + "CoinDisplay/Button_add", "wait 1");
		string shown = Run("show UIRoot/Shop");
		// The box names are in the order of rechargeDataList, so index i pairs each box with pack
		// i.
		string[] boxes = { "box1", "box1 (1)", "box1 (2)", "box1 (5)", "box1 (4)", "box1 (3)" };
		for (int i = 0; i < boxes.Length; i++)
		{
			RechargeData pack = GameData.Instance.rechargeDataList[i];
			// Each box shows "x" plus the pack's diamond count, and a button with that product's
			// price tag.
			Assert.Contains("  " + boxes[i] + "\n    Text \"x" + pack.diamondCount + "\"\n    Button fill 1 interactable\n      Text \""
				+ GameData.Instance.iapProductDictionary[pack.rechargeId].PriceTag + "\"", shown);
			// Every purchase fails while the store is unpaid, so the shop stays open and gold
			// stays at 500.
			Run("tap UIRoot/Shop/" + boxes[i] + "/Button", "wait 1");
		}
		Assert.Contains("Text \"$0.99\"", shown);
		Assert.Contains("\n  Shop\n", Run("show UIRoot"));
		Assert.Equal(500, Profile.Gold);

		Run("tap UIRoot/Shop/Shop/Button_close", "wait 1");
		// The paid button for the gun at step 4 leaves 1005 unowned. After a restart, gold is
		// still 500.
		string page = OpenPage("gun", 4);
		Run("tap " + page + "button_iab", "wait 1");
		Assert.False(GameData.Instance.weaponDataDictionary["1005"].Own);
		NewWorld();
		GoHome();
		Assert.Equal(500, Profile.Gold);
	}

	[Fact]
	public void APaidPackCreditsItsGoldAndAPaidItemUnlocks()
	{
		GoHome();
		// With 100 gold, less than the helmet's 200, the coin tap opens the no-gold tip that leads
		// to the shop.
		Profile.Gold = 100;
		string page = OpenPage("helmet", 1);
		// Set back in finally, so a failed assert does not leave later tests with a paid store.
		StandInStore.Paid = true;
		try
		{
			Run("tap " + page + "button_coin", "wait 1", "tap UIRoot/NoGoldTipView/bg/confirm", "wait 1");
			string bought = Run("tap UIRoot/Shop/box1 (1)/Button", "wait 1");
			Assert.DoesNotContain("Exception", bought);
			// Gold rises by pack 1's diamond count, and both the shop and the tip close.
			Assert.Equal(100 + GameData.Instance.rechargeDataList[1].diamondCount, Profile.Gold);
			string shown = Run("show UIRoot");
			Assert.DoesNotContain("Shop", shown);
			Assert.DoesNotContain("NoGoldTipView", shown);

			// Two more steps from step 1 reach helmet 204 at $1.99. A paid purchase owns it
			// without touching gold.
			Run("tap " + page + "scrollrect/right_arrow", "wait 1", "tap " + page + "scrollrect/right_arrow", "wait 1");
			Assert.Contains("button_iab fill 1 interactable\n    Text \"$1.99\"", Run("show " + page));
			Assert.DoesNotContain("Exception", Run("tap " + page + "button_iab", "wait 1"));
			Assert.True(GameData.Instance.equipDataDictionary["204"].Own);
			Assert.Equal(100 + GameData.Instance.rechargeDataList[1].diamondCount, Profile.Gold);
			Assert.Contains("button_choose sprite \"btn_red\" fill 1 interactable", Run("show " + page));
		}
		finally
		{
			StandInStore.Paid = false;
		}
	}

	[Fact]
	public void GoldEqualToThePriceUnlocksAndOneLessDoesNot()
	{
		GoHome();
		string page = OpenPage("gun", 2);
		// 299 is one below the 300 price. The tap fails and opens the tip, which is cancelled.
		Profile.Gold = 299;
		Run("tap " + page + "button_coin", "wait 1");
		Assert.False(GameData.Instance.weaponDataDictionary["1003"].Own);
		Assert.Equal(299, Profile.Gold);
		Run("tap UIRoot/NoGoldTipView/bg/cancel", "wait 1");

		// Exactly 300 buys the gun and leaves 0.
		Profile.Gold = 300;
		Run("tap " + page + "button_coin", "wait 1");
		Assert.True(GameData.Instance.weaponDataDictionary["1003"].Own);
		Assert.Equal(0, Profile.Gold);
	}

	[Fact]
	public void AGunInTheOtherSlotCannotBeChosenAgain()
	{
		GoHome();
		// Slots hold 1001 and 1002. On slot 0's page at step 1, Uzi is in the other slot, so its
		// choose button is disabled.
		Assert.Contains("Text \"Uzi\"\n  button_choose sprite \"btn_gray\" fill 1 disabled", Run("show " + OpenPage("gun", 1)));
		// On slot 1's page, a left arrow reaches Pistol, which slot 0 holds, so it is disabled as
		// well.
		Run("tap " + Hub + "Button_gun1", "wait 1", "tap " + Hub + "gun1/bg_down/scrollrect/left_arrow", "wait 1");
		Assert.Contains("Text \"Pistol\"\n  button_choose sprite \"btn_gray\" fill 1 disabled", Run("show " + Hub + "gun1/bg_down"));
		// Both slots are unchanged.
		Assert.Equal(new[] { "1001", "1002" }, Profile.WeaponId);
	}

	[Fact]
	public void StatsAreScaledByTheGlobalMaxima()
	{
		GoHome();
		WeaponData uzi = GameData.Instance.weaponDataDictionary["1002"];
		string gun = OpenPage("gun", 1);
		// Each bar's fill is the stat divided by its global maximum. For example, an attack of 30
		// against a maximum of 100 gives 0.3, compared to three decimals.
		Assert.Equal(uzi.attackValue / GameData.Instance.globalDataDictionary["3"].value, Host.Find(gun + "power/damage/pg/image").GetComponent<Image>().fillAmount, 3);
		Assert.Equal(uzi.maximumrecoil / GameData.Instance.globalDataDictionary["7"].value, Host.Find(gun + "power/recoil/pg/image").GetComponent<Image>().fillAmount, 3);
		EquipData boots = GameData.Instance.equipDataDictionary["402"];
		string page = OpenPage("shoe", 1);
		// The shoe at step 1 divides its property1 by global "106" and its property2 by global
		// "107".
		Assert.Equal(boots.property1 / GameData.Instance.globalDataDictionary["106"].value, Host.Find(page + "describe/blood/pg/image").GetComponent<Image>().fillAmount, 3);
		Assert.Equal(boots.property2 / GameData.Instance.globalDataDictionary["107"].value, Host.Find(page + "describe/defence/pg/image").GetComponent<Image>().fillAmount, 3);
	}
}
