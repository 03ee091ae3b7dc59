// [bag] The bag: lists the items with their counts, uses a consumable, composes an item or a gun from chips.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZendaRa;

public class BagTests : GameTest
{
	const string Content = "UIRoot/PackageView/box_2/packagebg/mask/content";
	const string Display = "UIRoot/PackageView/box_2/packagedisplay";

	// The tiles are all named package_item(Clone): each is named after its item so that a path picks it.
	string Bag()
	{
		// The tiles are renamed on every call, so tiles rebuilt since an earlier call also get a
		// path by item id; a tile whose object lacks Package_item would throw here.
		foreach (Transform t in Host.Find(Content).transform) t.name = "item" + t.GetComponent<Package_item>().itemId;
		return Run("show " + Content);
	}

	string OpenBag()
	{
		// The one-second wait lets the bag view open and build its tiles before Bag reads them.
		Run("tap UIRoot/HomeSceneMainMenuView/Button_package", "wait 1");
		return Bag();
	}

	/// <summary>
	/// Count reads the saved record and not the tile, so each test checks the data and the shown
	/// list apart; an id with no record throws KeyNotFoundException.
	/// </summary>
	static int Count(string itemId) => GameData.Instance.itemRecordDataDictionary[itemId].Quantity;

	/// <summary>
	/// The asserts after Restart read the counts from a fresh world, so they pass only if the
	/// change was kept in the save.
	/// </summary>
	void Restart()
	{
		NewWorld();
		GoHome();
	}

	[Fact]
	public void BagListsTheItemsWithTheirCounts()
	{
		GoHome();
		string bag = OpenBag();
		// Each tile is followed by its icon line and then, for most, a count Text: item104 shows
		// "2", while item103 has no count line. The final $ makes item131 the last tile.
		Assert.Matches("item100 .*\n.*\n    Text \"1\"\n  item103 .*\n.*\n  item104 .*\n.*\n    Text \"2\"\n  item105 .*\n.*\n    Text \"1\"\n"
			+ "  item121 .*\n.*\n    Text \"1\"\n  item122 .*\n.*\n    Text \"1\"\n  item131 .*\n.*\n    Text \"1\"\n$", bag);
		// Tapping a tile fills the display panel with that item's description from the item table.
		Assert.Contains("decription \"" + GameData.Instance.itemDataDictionary["103"].Description + "\"", Run("tap " + Content + "/item103", "show " + Display));
	}

	[Fact]
	public void GoldBagRaisesTheGoldAndItsTileGoesAtZero()
	{
		GoHome();
		int gold = GameData.Instance.profileList[0].Gold;
		OpenBag();
		Run("tap " + Content + "/item100", "tap " + Display + "/use/usebtn", "wait 0.5");
		// For example, 100 gold and an EffectCount of 50 give 150; the cast drops any fraction.
		int expected = gold + (int)GameData.Instance.itemDataDictionary["100"].EffectCount;
		Assert.Equal(expected, GameData.Instance.profileList[0].Gold);
		Assert.Equal(0, Count("100"));
		Assert.DoesNotContain("item100", Run("show " + Content));
		// The count shown on the home menu must match the new gold once the bag closes.
		Assert.Contains("Text \"" + expected + "\"", Run("tap UIRoot/PackageView/box_2/bg/Button_close", "wait 0.5", "show UIRoot/HomeSceneMainMenuView/CoinDisplay"));

		Restart();
		Assert.Equal(expected, GameData.Instance.profileList[0].Gold);
		Assert.DoesNotContain("item100", OpenBag());
	}

	[Fact]
	public void TileStaysWithItsNewCountUntilZero()
	{
		GoHome();
		// With two, one use leaves the tile in place showing "1", and a second use removes it.
		GameData.Instance.itemRecordDataDictionary["101"].Quantity = 2;
		OpenBag();
		Assert.Contains("item101 fill 1 interactable\n    icon sprite \"101\" fill 1\n    Text \"1\"", Run("tap " + Content + "/item101", "tap " + Display + "/use/usebtn", "wait 0.5", "show " + Content));
		Assert.DoesNotContain("item101", Run("tap " + Display + "/use/usebtn", "wait 0.5", "show " + Content));
		Assert.Equal(0, Count("101"));
	}

	[Fact]
	public void MedKitIsDisabledAtHome()
	{
		GoHome();
		OpenBag();
		// At home the med kit's use button is gray and disabled, and tapping it changes no count.
		Assert.Contains("usebtn sprite \"btn_gray\" fill 1 disabled", Run("tap " + Content + "/item104", "show " + Display));
		Assert.Contains("is not interactable", Run("tap " + Display + "/use/usebtn"));
		Assert.Equal(2, Count("104"));
		// Selecting a usable item turns the button red again, so the state follows the selected
		// tile.
		Assert.Contains("usebtn sprite \"btn_red\" fill 1 interactable", Run("tap " + Content + "/item100", "show " + Display));
	}

	[Fact]
	public void ComposeLowersEachChipAndRaisesTheTarget()
	{
		GoHome();
		OpenBag();
		// Tile 121 is a chip of recipe 120, so the display offers compose, and composing opens the
		// result view.
		Assert.Contains("composebtn sprite \"btn_red\" fill 1 interactable", Run("tap " + Content + "/item121", "show " + Display));
		Assert.Contains("name \"Lucky charm\"", Run("tap " + Display + "/compose/composebtn", "wait 0.5", "show UIRoot/ComposeItemView"));
		Run("tap UIRoot/ComposeItemView/box_2/Button_close", "wait 0.5");
		// Both chips drop to zero and the target rises to one.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { Count("121"), Count("122"), Count("120") });
		string bag = Bag();
		Assert.Contains("item120 fill 1 interactable\n    icon sprite \"120\" fill 1\n    Text \"1\"", bag);
		Assert.DoesNotContain("item121", bag);

		Restart();
		Assert.Equal(new[] { 0, 0, 1 }, new[] { Count("121"), Count("122"), Count("120") });
		Assert.Contains("item120", OpenBag());
	}

	[Fact]
	public void ComposeMakesTheGunOwnedAndItShowsOnTheGunPage()
	{
		GoHome();
		// With 132 set to one, both of the gun's chips are present.
		GameData.Instance.itemRecordDataDictionary["132"].Quantity = 1; // as found in a side room
		OpenBag();
		Run("tap " + Content + "/item131", "tap " + Display + "/compose/composebtn", "wait 0.5", "tap UIRoot/ComposeItemView/box_2/Button_close", "wait 0.5");
		Assert.True(GameData.Instance.weaponDataDictionary["1006"].Own);
		Assert.Equal(new[] { 0, 0 }, new[] { Count("131"), Count("132") });
		Run("tap UIRoot/PackageView/box_2/bg/Button_close", "wait 0.5");
		// The gun page must show one gun_item tile per weapon in weaponDataList.
		Assert.Equal(GameData.Instance.weaponDataList.Count, Regex.Matches(Run("tap UIRoot/HomeSceneMainMenuView/Button_gun", "wait 1", "show UIRoot/HomeSceneMainMenuView/gun"), "gun_item\\(Clone\\)").Count);

		Restart();
		Assert.True(GameData.Instance.weaponDataDictionary["1006"].Own);
		Assert.DoesNotContain("item131", OpenBag());
	}

	[Fact]
	public void TooFewChipsLeaveComposeDisabled()
	{
		GoHome();
		OpenBag();
		// Here 131 is held once and 132 not at all, so compose stays gray and the tap changes
		// nothing.
		Assert.Contains("composebtn sprite \"btn_gray\" fill 1 disabled", Run("tap " + Content + "/item131", "show " + Display));
		Assert.Contains("is not interactable", Run("tap " + Display + "/compose/composebtn"));
		Assert.Equal(1, Count("131"));
		Assert.False(GameData.Instance.weaponDataDictionary["1006"].Own);
	}

	[Fact]
	public void FirstChipShortLeavesComposeDisabled()
	{
		GoHome();
		// Tapping 122 while 121 is zero shows that every chip is checked, the first one included.
		GameData.Instance.itemRecordDataDictionary["121"].Quantity = 0;
		OpenBag();
		Assert.Contains("composebtn sprite \"btn_gray\" fill 1 disabled", Run("tap " + Content + "/item122", "show " + Display));
	}

	[Fact]
	public void ComposeTakesEachChipsCountAndExactlyEnoughIsNotMasked()
	{
		GoHome();
		GameData.Instance.composeDataDictionary["120"].conditionIdCount1 = 2; // a recipe that takes two left halves
		GameData.Instance.itemRecordDataDictionary["121"].Quantity = 2;
		OpenBag();
		string shown = Run("tap " + Content + "/item121", "wait 0.1", "show " + Display + "/compose");
		// With a need of two and exactly two held, the element shows "2" and is not masked as
		// missing.
		Assert.Contains("elements\n      element_item(Clone) fill 1 disabled\n        icon sprite \"121\" fill 1\n        Text \"2\"\n      element_item", shown);
		Assert.Contains("composebtn sprite \"btn_red\" fill 1 interactable", shown);
		Run("tap " + Display + "/compose/composebtn", "wait 0.5", "tap UIRoot/ComposeItemView/box_2/Button_close", "wait 0.5");
		Assert.Equal(new[] { 0, 0, 1 }, new[] { Count("121"), Count("122"), Count("120") });
	}

	[Fact]
	public void ItemIconsOpenPackageItemView()
	{
		GoHome();
		OpenBag();
		// Tapping the result icon opens the item view of the composed gun.
		Run("tap " + Content + "/item131", "tap " + Display + "/compose/composebg/item", "wait 0.5");
		Assert.Contains("name \"Gauss\"", Run("show UIRoot/PackageItemView"));
		Run("tap UIRoot/PackageItemView/box_2/Button_close", "wait 0.5");
		Assert.DoesNotContain("PackageItemView", Run("show UIRoot"));
		// the missing chip's icon (the second element; the owned one's is disabled)
		Host.Find(Display + "/compose/composebg/elements").transform.GetChild(1).name = "missing";
		// The missing chip's icon opens its own item view as well.
		Assert.Contains("name \"Gauss barrel\"", Run("tap " + Display + "/compose/composebg/elements/missing", "wait 0.5", "show UIRoot/PackageItemView"));
	}
}
