// [home] The home scene: the hub with the gold of profile 0 and its music, and every screen it opens.
using Xunit;
using ZendaRa;

/// <summary>
/// Taps each hub button in turn from one home scene. It checks that the opened screen appears as a
/// direct child of UIRoot and is gone after its close button is tapped. The gold shown and the
/// homebg music are checked first.
/// </summary>
public class HomeTests : GameTest
{
	[Fact]
	public void HubShowsGoldAndOpensEachScreen()
	{
		GoHome();
		Assert.Contains("Text \"" + GameData.Instance.profileList[0].Gold + "\"", Run("show UIRoot/HomeSceneMainMenuView/CoinDisplay"));
		Assert.Contains("playing \"homebg\"", Run("show Framework(Clone)"));

		// Each row holds the hub button, the screen node and its close path. Setting is listed
		// twice to check that it reopens after the other screens.
		string[,] screens = {
			{ "Button_start", "ChooseView", "ChooseView/return" },
			{ "Button_sign", "Signin", "Signin/box/Button_close" },
			{ "Button_setting", "Setting", "Setting/box_2/Button_close" },
			{ "Button_package", "PackageView", "PackageView/box_2/bg/Button_close" },
			{ "Button_guide", "GuideView", "GuideView/return" },
			{ "Button_ads", "AdsRewardView", "AdsRewardView/bg/Button_cancel" },
			{ "Button_quit", "QuitGameView", "QuitGameView/bg/cancel" },
			{ "Button_setting", "Setting", "Setting/box_2/Button_close" },
		};
		for (int i = 0; i < screens.GetLength(0); i++)
		{
			Run("tap UIRoot/HomeSceneMainMenuView/" + screens[i, 0], "wait 1");
			Assert.Contains("\n  " + screens[i, 1] + "\n", Run("show UIRoot"));
			Run("tap UIRoot/" + screens[i, 2], "wait 1");
			Assert.DoesNotContain("\n  " + screens[i, 1] + "\n", Run("show UIRoot"));
		}
	}
}
