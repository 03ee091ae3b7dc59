// [start] The start screen loads the game; a tap opens the home scene; the save is written and read back.
using System.Globalization;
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

	// The tables hold dotted decimals; a device whose locale writes a decimal comma loads them the same.
	[Fact]
	public void TablesLoadTheirDecimalsOnACommaDecimalDevice()
	{
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Start();
			Run("wait 3");
		}
		finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
		GameData data = GameData.Instance;
		Assert.Equal(0.5f, data.attackDataDictionary["1001"].CDMax);
		Assert.Equal(0.8f, data.globalDataDictionary["13"].value);
		Assert.Equal(1.2f, data.monsterDataDictionary["100"].speedwarning);
		Assert.Equal(1.2f, data.monsterDataDictionary["100"].attackDistance[2]);
		Assert.Equal(1.2f, data.weaponDataDictionary["1001"].clipFedTime);
		Assert.Equal(1.3f, data.weaponDataDictionary["1001"].Referencepoint.y);
		Assert.Equal(1.5f, data.aIDataDictionary["2"].dodgeDistancemin);
		Assert.Equal(0.1f, data.damageBoxDataDictionary["30001"].duration);
	}

	[Fact]
	public void StartScreenWaitsForTheFrameworkBeforeATap()
	{
		Start();
		Assert.Equal("StartScene", Run("tap Canvas/StartSceneView", "wait 1", "scene").Trim().Split('\n')[^1]);
	}
}
