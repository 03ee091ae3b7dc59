// [home-screens] The screens the hub opens: daily sign-in, settings, guide, quit, and free gold for an ad.
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZendaRa;

/// <summary>
/// Drives the hub's side screens with text commands passed to Run, then checks both the printed UI
/// tree and GameData. Most tests call GoHome, tap a hub button and assert on the lines that show
/// prints. Several then call NewWorld and GoHome again to check that gold, ad points, sign-in state
/// or sound settings were saved. Sign-in tests preset the daily gift through RestartWithDailyGift
/// to pick which day opens. The quit test runs the built host as a child process, because
/// confirming ends it.
/// </summary>
public class HomeScreensTests : GameTest
{
	const string Hub = "UIRoot/HomeSceneMainMenuView/";
	const string Days = "UIRoot/Signin/box/days/";

	int Gold => GameData.Instance.profileList[0].Gold;
	/// <summary>
	/// Sign-in days are 1-based here while signInDataList is 0-based, so day 1 reads entry 0.
	/// </summary>
	int DayGold(int day) => GameData.Instance.signInDataList[day - 1].goldCount;
	/// <summary>
	/// Keeps only the first line of show output, which is the day node's own state, such as "day1
	/// fill 1 interactable".
	/// </summary>
	string Day(int day) => Run("show " + Days + "day" + day).Split('\n')[0];
	bool Masked(int day) => Host.Find(Days + "day" + day + "/mask").transform.localScale == Vector3.one;
	string GoldShown => Run("show " + Hub + "CoinDisplay");

	// Starts again on the same save with the daily gift's saved claim day and streak set (its PlayerPrefs keys).
	void RestartWithDailyGift(int daysAgo, int continuePeriods)
	{
		// Read before NewWorld. Dividing by 86400 gives a whole-day period, so daysAgo 1 saves
		// yesterday as the last claim.
		int today = TimeManager.Instance.TimeStamp / 86400;
		NewWorld();
		// The keys are written after NewWorld and before GoHome, so the hub opens with this claim
		// day and streak already in place.
		PlayerPrefs.SetInt("DailyGift_LastClaimPeriod", today - daysAgo);
		PlayerPrefs.SetInt("DailyGift_ContinuePeriods", continuePeriods);
		GoHome();
	}

	[Fact]
	public void SignInDay1PaysItsGoldAndLocksTheRestUntilTomorrow()
	{
		GoHome();
		int gold = Gold;
		Run("tap " + Hub + "Button_sign", "wait 1");
		Assert.Equal("day1 fill 1 interactable", Day(1));
		Run("tap " + Days + "day1", "wait 1");
		Assert.Equal("day1 fill 1 not interactable", Day(1));
		Assert.True(Masked(1));
		for (int d = 2; d <= 7; d++) Assert.Equal("day" + d + " fill 1 disabled", Day(d));
		// Both taps target buttons that are no longer interactable, so Run reports that instead of
		// claiming again.
		Assert.Contains("is not interactable", Run("tap " + Days + "day1", "tap " + Days + "day2"));
		Run("tap UIRoot/Signin/box/Button_close", "wait 1");
		Assert.Contains("Text \"" + (gold + DayGold(1)) + "\"", GoldShown);

		// After a restart on the same save, the paid gold is still there and the same day offers
		// nothing: day 1 is masked as claimed, and day 2 is unmasked but disabled.
		NewWorld();
		GoHome();
		Assert.Contains("Text \"" + (gold + DayGold(1)) + "\"", GoldShown);
		Run("tap " + Hub + "Button_sign", "wait 1");
		Assert.Equal("day1 fill 1 disabled", Day(1));
		Assert.True(Masked(1));
		Assert.Equal("day2 fill 1 disabled", Day(2));
		Assert.False(Masked(2));
	}

	[Fact]
	public void SignInNextDayOpensDay2AndPaysIt()
	{
		GoHome();
		Run("tap " + Hub + "Button_sign", "wait 1", "tap " + Days + "day1", "wait 1");
		// A last claim yesterday with a streak of 0 makes day 2 the open one, and claiming it
		// raises ContinuePeriods to 1.
		RestartWithDailyGift(1, 0);
		int gold = Gold;
		Run("tap " + Hub + "Button_sign", "wait 1");
		Assert.Equal("day1 fill 1 disabled", Day(1));
		Assert.Equal("day2 fill 1 interactable", Day(2));
		Assert.Equal("day3 fill 1 disabled", Day(3));
		Run("tap " + Days + "day2", "wait 1");
		Assert.Equal(gold + DayGold(2), Gold);
		Assert.Equal(1, ClaimTimerHelper.Instance.GetClaimTimer("DailyGift").ContinuePeriods);
	}

	[Fact]
	public void SignInMissedDayStartsTheStreakAgainAtDay1()
	{
		GoHome();
		// A last claim two days back breaks the streak of 3, so day 1 opens instead of day 5.
		RestartWithDailyGift(2, 3);
		int gold = Gold;
		Run("tap " + Hub + "Button_sign", "wait 1");
		Assert.Equal("day1 fill 1 interactable", Day(1));
		Assert.Equal("day5 fill 1 disabled", Day(5));
		Run("tap " + Days + "day1", "wait 1");
		Assert.Equal(gold + DayGold(1), Gold);
	}

	[Fact]
	public void SignInDay7EndsTheDailyGift()
	{
		GoHome();
		// Streak 0 opens day 2, so a streak of 5 claimed yesterday opens day 7.
		RestartWithDailyGift(1, 5);
		int gold = Gold;
		Run("tap " + Hub + "Button_sign", "wait 1");
		Assert.Equal("day7 fill 1 interactable", Day(7));
		Run("tap " + Days + "day7", "wait 1", "tap UIRoot/Signin/box/Button_close", "wait 1");
		Assert.Equal(gold + DayGold(7), Gold);
		Assert.Equal(1, PlayerPrefs.GetInt("dailygiftend"));
		// Show is given the hub path without its trailing slash. After day 7 the listing no longer
		// contains Button_sign.
		Assert.DoesNotContain("Button_sign", Run("show " + Hub.TrimEnd('/')));
	}

	[Fact]
	public void SignInDayThatGivesDiamondsPaysThem()
	{
		GoHome();
		int gold = Gold;
		SignInData day1 = GameData.Instance.signInDataList[0];
		// Day 1 is rewritten in memory to pay no gold and 30 diamonds, and the assert expects
		// profile Gold to rise by 30.
		day1.goldCount = -1;
		day1.diamondCount = 30;
		Run("tap " + Hub + "Button_sign", "wait 1", "tap " + Days + "day1", "wait 1");
		Assert.Equal(gold + 30, Gold);
	}

	[Fact]
	public void SettingsMusicOffStopsTheMusicAndSurvivesARestart()
	{
		GoHome();
		Run("tap " + Hub + "Button_setting", "wait 1");
		// Each tap flips one setting, so from the defaults both music and sound end up off.
		Run("tap UIRoot/Setting/box_2/Button_music", "tap UIRoot/Setting/box_2/Button_sound");
		string shown = Run("show UIRoot/Setting");
		// Matches the label text together with the state node on the following line, so both must
		// agree.
		Assert.Contains("Text \"" + LTLocalization.GetText("24") + "\"\n      musicOff", shown);
		Assert.Contains("Text \"" + LTLocalization.GetText("45") + "\"\n      soundOff", shown);
		Assert.DoesNotContain("playing", Run("show Framework(Clone)"));
		// Run's output logs Application.OpenURL, which lets the test check the store and mail
		// links without leaving the host.
		Assert.Contains("Application.OpenURL: market://details?id=", Run("tap UIRoot/Setting/box_2/Button_rate"));
		Assert.Contains("Application.OpenURL: mailto:" + ZendaRaData.Instance.pluginManagerConfig.developerEmail, Run("tap UIRoot/Setting/box_2/Button_suggestion"));

		NewWorld();
		GoHome();
		Assert.DoesNotContain("playing", Run("show Framework(Clone)"));
		Run("tap " + Hub + "Button_setting", "wait 1");
		shown = Run("show UIRoot/Setting");
		Assert.Contains("Text \"" + LTLocalization.GetText("24") + "\"\n      musicOff", shown);
		Assert.Contains("Text \"" + LTLocalization.GetText("45") + "\"\n      soundOff", shown);
		Run("tap UIRoot/Setting/box_2/Button_music");
		Assert.Contains("playing \"homebg\"", Run("show Framework(Clone)"));
		Assert.Contains("Text \"" + LTLocalization.GetText("23") + "\"\n      musicOn", Run("show UIRoot/Setting"));
	}

	[Fact]
	public void SettingsSoundOffMutesTheClicks()
	{
		GoHome();
		Run("tap " + Hub + "Button_setting", "wait 1", "tap UIRoot/Setting/box_2/Button_sound");
		NewWorld();
		GoHome();
		// The second AudioSource on the framework object plays the click one-shots. It is fetched
		// after the restart, so it belongs to the new world.
		AudioSource tones = GameObject.Find("Framework(Clone)").GetComponents<AudioSource>()[1];
		Run("tap " + Hub + "Button_setting", "wait 1");
		// Sound has been off since the restart, so opening settings leaves no one-shot recorded.
		Assert.Null(tones.lastOneShot);
		Run("tap UIRoot/Setting/box_2/Button_sound");
		Assert.Equal("UI_Click", tones.lastOneShot.name);
		Assert.Contains("Text \"" + LTLocalization.GetText("44") + "\"\n      soundOn", Run("show UIRoot/Setting"));
	}

	/// <summary>
	/// The second line of show output is the first child of imgParent, which is the page image on
	/// view.
	/// </summary>
	string GuidePage() => Run("show UIRoot/GuideView/imgParent").Split('\n')[1].Trim();

	[Fact]
	public void GuidePagesForwardAndBackAndReturnCloses()
	{
		GoHome();
		Run("tap " + Hub + "Button_guide", "wait 1");
		Assert.Equal("Image1 fill 1", GuidePage());
		// The left arrow is absent on page 1 and the right arrow is absent on page 4, so paging
		// stops at both ends.
		Assert.DoesNotContain("left", Run("show UIRoot/GuideView"));
		for (int page = 2; page <= 4; page++)
		{
			Run("tap UIRoot/GuideView/right");
			Assert.Equal("Image" + page + " fill 1", GuidePage());
		}
		Assert.DoesNotContain("right", Run("show UIRoot/GuideView"));
		for (int page = 3; page >= 1; page--)
		{
			Run("tap UIRoot/GuideView/left");
			Assert.Equal("Image" + page + " fill 1", GuidePage());
		}
		Assert.DoesNotContain("left", Run("show UIRoot/GuideView"));
		Run("tap UIRoot/GuideView/return", "wait 1");
		Assert.DoesNotContain("GuideView", Run("show UIRoot"));
	}

	[Fact]
	public void QuitCancelClosesTheDialog()
	{
		GoHome();
		Run("tap " + Hub + "Button_quit", "wait 1");
		Assert.Contains("QuitGameView", Run("show UIRoot"));
		Run("tap UIRoot/QuitGameView/bg/cancel", "wait 1");
		string shown = Run("show UIRoot");
		Assert.DoesNotContain("QuitGameView", shown);
		Assert.Contains("Button_quit fill 1 interactable", shown);
	}

	// Confirm kills the process, so it is tapped in the built host run as a child, whose input stays open.
	[Fact]
	public void QuitConfirmEndsTheHost()
	{
		string hostDll = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Host.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + hostDll + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			WorkingDirectory = SaveDir,
		};
		// The child uses SaveDir as both its working directory and its persistent data path.
		info.Environment["PERSISTENT_DATA_PATH"] = SaveDir;
		using (Process host = Process.Start(info))
		{
			// The script waits for loading, taps into the home scene, taps the story image ten
			// times, opens quit, shows the dialog and confirms. The trailing scene command would
			// print a scene name only if the process were still running.
			host.StandardInput.Write("wait 3\ntap Canvas/StartSceneView\nwait 3\n");
			for (int i = 0; i < 10; i++) host.StandardInput.Write("tap StorySystem/Script01/Image\nwait 0.1\n");
			host.StandardInput.Write("wait 1\ntap " + Hub + "Button_quit\nwait 1\nshow UIRoot/QuitGameView\ntap UIRoot/QuitGameView/bg/confirm\nscene\n");
			host.StandardInput.Flush();
			// ReadToEnd returns only once the child closes its output, so it also waits for the
			// exit.
			string output = host.StandardOutput.ReadToEnd();
			Assert.True(host.WaitForExit(30000));
			Assert.Contains("confirm fill 1 interactable", output);
			Assert.DoesNotContain("HomeScene", output);
		}
	}

	[Fact]
	public void AdRewardRaisesGoldAndAdPoints()
	{
		GoHome();
		int gold = Gold;
		int ads = GameData.Instance.profileList[0].AdsCount;
		Run("tap " + Hub + "Button_ads", "wait 1", "tap UIRoot/AdsRewardView/bg/Button_confirm", "wait 1");
		// The reward amount is read from globalDataDictionary entry "17" rather than written into
		// the test.
		int reward = (int)GameData.Instance.globalDataDictionary["17"].value;
		string shown = Run("show UIRoot");
		Assert.DoesNotContain("AdsRewardView", shown);
		Assert.Contains("CoinDisplay\n      Text \"" + (gold + reward) + "\"", shown);
		Assert.Contains("AdsDisplay\n      Text \"" + (ads + 1) + "\"", shown);

		NewWorld();
		GoHome();
		Assert.Equal(gold + reward, Gold);
		Assert.Equal(ads + 1, GameData.Instance.profileList[0].AdsCount);
	}

	[Fact]
	public void AdRewardCancelPaysNothingAndTheWidgetPaysAdPointsOnly()
	{
		GoHome();
		int gold = Gold;
		Run("tap " + Hub + "Button_ads", "wait 1", "tap UIRoot/AdsRewardView/bg/Button_cancel", "wait 1");
		Assert.Equal(gold, Gold);
		// A fresh save starts at 0 ad points, and cancelling adds none.
		Assert.Equal(0, GameData.Instance.profileList[0].AdsCount);
		// The widget's watch button raises the AdsDisplay count to 1 while gold stays the same.
		Run("tap " + Hub + "AdsDisplay/Button_watch", "wait 1");
		Assert.Equal(gold, Gold);
		Assert.Contains("AdsDisplay\n  Text \"1\"", Run("show " + Hub + "AdsDisplay"));
	}
}
