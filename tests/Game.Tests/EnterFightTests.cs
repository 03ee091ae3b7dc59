// [enter-fight] The mode screen (high score, leaderboard), the floors of a difficulty with the locked ones
// disabled, and entering the fight scene from a floor or in endless mode.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZendaRa;

/// <summary>
/// Each test reaches the hub's mode screen from a fresh save, then taps through it and checks what
/// the screen, the stage list or the fight scene shows.
/// </summary>
public class EnterFightTests : GameTest
{
	// From a fresh save to the hub's mode screen: start, tap, the opening story tapped through, the mode button.
	string ToModeScreen()
	{
		Start();
		// The waits let each screen load before the next tap; the story image is tapped three
		// times to get through the opening story.
		Run("wait 3", "tap Canvas/StartSceneView", "wait 3");
		for (int i = 0; i < 3; i++) Run("tap StorySystem/Script01/Image", "wait 0.5");
		return Run("tap Button_start", "wait 1", "show ChooseView");
	}

	/// <summary>
	/// Keeps, in shown order, the trimmed lines that begin with the name; for example "  easy fill
	/// 1 interactable" becomes "easy fill 1 interactable", so whole lines can be compared.
	/// </summary>
	static string[] Lines(string shown, string name) => shown.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(name)).ToArray();

	[Fact]
	public void ModeScreenShowsTheHighScoreAndOpensTheLeaderboard()
	{
		Start();
		// The score goes into PlayerPrefs before the world is rebuilt and ToModeScreen starts
		// again, so the mode screen's Text (2) must show the stored 37.
		PlayerPrefs.SetInt("HighScore", 37);
		NewWorld();
		Assert.Contains("Text (2) \"37\"", ToModeScreen());
		Assert.Contains("leaderboard " + ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey + " shown", Run("tap ButtonGoogle"));
	}

	[Fact]
	public void MainMissionListsTheFloorsOfTheDifficultyWithTheLockedOnesDisabled()
	{
		ToModeScreen();
		string shown = Run("tap QuickButton", "wait 3", "show StageView");
		// On a fresh save only the first of the three floors can be tapped; the other two are
		// listed but disabled.
		Assert.Equal(new[] { "Button_floor(Clone) sprite \"004\" fill 1 interactable", "Button_floor(Clone) sprite \"006\" fill 1 disabled",
			"Button_floor(Clone) sprite \"008\" fill 1 disabled" },
			Lines(shown, "Button_floor"));
		Assert.Contains("Text \"1 F\"", shown);
		// The three lists are joined in the order easy, normal, hard, so the result does not
		// depend on where the buttons appear; only easy is open.
		Assert.Equal(new[] { "easy fill 1 interactable", "normal sprite \"btn_gray\" fill 1 disabled", "hard sprite \"btn_gray\" fill 1 disabled" },
			Lines(shown, "easy").Concat(Lines(shown, "normal")).Concat(Lines(shown, "hard")));
	}

	[Fact]
	public void FurtherProgressOpensItsDifficultyUpToTheCurrentFloor()
	{
		ToModeScreen();
		// The progress is changed while on the mode screen, so the test leaves and comes back to
		// rebuild the stage view from "2002".
		GameData.Instance.profileList[0].MainMissionProgress = "2002";
		string shown = Run("tap return", "wait 1", "tap Button_start", "wait 1", "tap QuickButton", "wait 3", "show StageView");
		Assert.Equal(new[] { "Button_floor(Clone) sprite \"005\" fill 1 interactable", "Button_floor(Clone) sprite \"006\" fill 1 interactable",
			"Button_floor(Clone) sprite \"008\" fill 1 disabled" },
			Lines(shown, "Button_floor"));
		Assert.Contains("Text \"2 F\"", shown);
		// Only normal and hard are checked here: normal is now open and hard is still locked.
		Assert.Equal(new[] { "normal fill 1 interactable", "hard sprite \"btn_gray\" fill 1 disabled" }, Lines(shown, "normal").Concat(Lines(shown, "hard")));
	}

	[Fact]
	public void FirstFloorEntersTheFightWithHudPlayerAndComingMonsters()
	{
		ToModeScreen();
		string output = Run("tap QuickButton", "wait 3", "tap UIRoot/StageView/box_2/floorbg/content/Button_floor(Clone)", "wait 3", "scene", "show UIRoot/FightView");
		Assert.Contains("FightScene\n", output);
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("Tip \"1 F\"", output);
		Assert.Contains("Button_stop fill 1 interactable", output);
		Assert.Contains("package fill 1 interactable", output);
		// Single fails unless box_gold holds exactly one Text line, and a new fight starts with 0
		// gold.
		Assert.Equal("Text \"0\"", Lines(Run("show UIRoot/FightView/normal/box_gold"), "Text").Single());

		Player player = GunBloodGameData.Instance.MainPlayer;
		Assert.Equal(SceneInfomation.GetCurrentSceneInfomation().MainPlayerPosition, player.transform.position);
		Assert.Same(player.gameObject, GameObject.Find("Player - No.1"));

		// Stage 1001 places a monster at x 8 (spawned at once, within 13 of the player) and one at x 14 that slides in.
		GameObject[] enemies = Object.FindObjectsOfType<Monster>().Select(m => m.gameObject).ToArray();
		Assert.Equal(2, enemies.Length);
		// The nearest monster's x is taken first; if it is smaller a second later, a monster is
		// coming toward the player.
		float x = enemies.Min(e => e.transform.position.x);
		Run("wait 1");
		Assert.True(enemies.Min(e => e.transform.position.x) < x);
	}

	[Fact]
	public void EndlessEntersTheFightWithItsKillCounter()
	{
		ToModeScreen();
		string output = Run("tap EndlessButton", "wait 4", "scene", "show UIRoot/FightView");
		Assert.Contains("FightScene\n", output);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(GameMode.Endless, GunBloodGameData.Instance.currentGameMode);
		Assert.Contains("killEnemyCount \"" + LTLocalization.GetText("40") + ":   0\"", output);
		Assert.DoesNotContain("normal", output);
		Assert.StartsWith("9", GunBloodGameData.Instance.currentStageId);
		// The point config must be the endless entry of the scene's SceneConfig, indexed by the
		// enum's integer value.
		Assert.Equal(Object.FindObjectOfType<SceneInfomation>().SceneConfig[(int)GameMode.Endless].ConfigName, FightSceneManager.Instance.PointConfig.ConfigName);
	}
}
