// [start] The start screen loads the game; a tap opens the home scene; the save is written and read back.
using System.IO;
using Xunit;
using ZendaRa;

public class StartTests : GameTest
{
	[Fact]
	public void StartScreenLoadsTheGameAndATapOpensHome()
	{
		Start();
		string shown = Run("wait 3", "show Canvas");
		Assert.Contains("Progress fill 1", shown);
		Assert.Contains("Text \"" + LTLocalization.GetText("1") + "\"", shown);

		Assert.Equal("HomeScene", Run("tap Canvas/StartSceneView", "wait 3", "scene").Trim().Split('\n')[^1]);
		Assert.True(File.Exists(Path.Combine(SaveDir, "Profile_0")));
		Assert.True(File.Exists(Path.Combine(SaveDir, "WeaponData_1001")));

		GameData.Instance.profileList[0].Gold = 4321;
		NewWorld();
		Start();
		Run("wait 3");
		Assert.Equal(4321, GameData.Instance.profileList[0].Gold);
	}

	[Fact]
	public void StartScreenWaitsForTheFrameworkBeforeATap()
	{
		Start();
		Assert.Equal("StartScene", Run("tap Canvas/StartSceneView", "wait 1", "scene").Trim().Split('\n')[^1]);
	}
}
