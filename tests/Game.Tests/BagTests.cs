// [bag] The bag: lists items with their counts, uses a consumable, composes an item or gun from chips.
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZendaRa;

public class BagTests : GameTest
{
	const string Content = "UIRoot/PackageView/box_2/packagebg/mask/content";

	// The bag's tiles are all named package_item(Clone): name each after its item so that a path picks it.
	string OpenBag()
	{
		Run("tap UIRoot/HomeSceneMainMenuView/Button_package", "wait 1");
		foreach (Transform t in Host.Find(Content).transform) t.name = "item" + t.GetComponent<Package_item>().itemId;
		return Run("show " + Content);
	}

	[Fact]
	public void Explore()
	{
		GoHome();
		string o = OpenBag();
		o += Run("tap " + Content + "/item121", "wait 0.5", "show UIRoot/PackageView/box_2/packagedisplay");
		o += Run("tap UIRoot/PackageView/box_2/packagedisplay/compose/composebtn", "wait 0.5", "show UIRoot");
		o += Run("tap UIRoot/ComposeItemView/box_2/Button_close", "wait 0.5", "show UIRoot/PackageView");
		foreach (Transform t in Host.Find(Content).transform) t.name = "item" + t.GetComponent<Package_item>().itemId;
		o += Run("tap " + Content + "/item131", "wait 0.5", "show UIRoot/PackageView/box_2/packagedisplay");
		File.WriteAllText("/tmp/bagrun/explore.txt", o);
	}
}
