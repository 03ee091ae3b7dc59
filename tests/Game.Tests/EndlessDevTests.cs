// [endless-dev] Endless mode: the kill counter, the results after death or after leaving through pause, the high
// score kept and shown on the mode screen; and the fight test scene with its IMGUI panel and speed keys.
// Until player shots (fight-player) and monster attacks (fight-monsters) land, the tests kill through the game's
// own death path: what CharacterHurtBox.Damage does on a fatal hit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class EndlessDevTests : GameTest
{
	static void Kill(Character c)
	{
		c.SetBlood(0);
		c.Attacks.FinishWholeAttack();
		c.NextMovement = c.DeathMovement;
	}

	// Kills every living monster, a wave at a time; returns how many died.
	static int KillWave()
	{
		Monster[] alive = Object.FindObjectsOfType<Monster>().Where(m => m.Blood > 0).ToArray();
		foreach (Monster m in alive) Kill(m);
		return alive.Length;
	}

	string EnterEndless(int highScore = -1)
	{
		GoHome();
		if (highScore >= 0) PlayerPrefs.SetInt("HighScore", highScore);
		return Run("tap Button_start", "wait 1", "tap EndlessButton", "wait 4");
	}

	[Fact]
	public void EndlessCountsKillsAndDeathShowsResultsKeepsTheHighScoreAndGoesHome()
	{
		EnterEndless();
		int kills = 0;
		string output = "";
		for (int i = 0; i < 30 && (kills < 2 || DropPackManager.Instance.TotalGold == 0); i++)
		{
			kills += KillWave();
			output += Run("wait 1");
		}
		Assert.True(kills >= 2);
		Assert.Contains("killEnemyCount \"" + LTLocalization.GetText("40") + ":   " + kills + "\"", Run("show UIRoot/FightView/endless"));
		Assert.Contains("Text \"" + DropPackManager.Instance.TotalGold + "\"", Run("show UIRoot/FightView/endless/box_gold"));

		Kill(GunBloodGameData.Instance.MainPlayer);
		output += Run("wait 2");
		string stats = Run("show UIRoot/StatsView");
		Assert.Contains("txt_score \"" + kills + "\"", stats);
		Assert.Contains("Text \"" + DropPackManager.Instance.TotalGold + "\"", Run("show UIRoot/StatsView/bg/img_reward"));
		Assert.True(DropPackManager.Instance.TotalGold > 0);
		Assert.Equal(kills, PlayerPrefs.GetInt("HighScore"));
		Assert.DoesNotContain("Update Score", output); // not signed in: nothing goes to the leaderboard

		output += Run("tap btn_makesure", "wait 3", "scene", "tap Button_start", "wait 1");
		Assert.Contains("HomeScene\n", output);
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("Text (2) \"" + kills + "\"", Run("show ChooseView"));
	}

	[Fact]
	public void LeavingThroughPauseAsksThenShowsTheResults()
	{
		EnterEndless();
		int kills = KillWave();
		string output = Run("wait 1", "tap Button_stop", "wait 1", "tap Button_suggestion", "wait 1", "show UIRoot/CommonTipView");
		Assert.Contains("decribe \"" + LTLocalization.GetText("117") + "\"", output);
		output = Run("tap Button_confirm", "wait 1", "show UIRoot/StatsView");
		Assert.Contains("txt_score \"" + kills + "\"", output);
		Assert.Equal(kills, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ALowerScoreKeepsTheHighScore()
	{
		EnterEndless(highScore: 50);
		int kills = KillWave();
		Run("wait 1", "tap Button_stop", "wait 1", "tap Button_suggestion", "wait 1", "tap Button_confirm", "wait 1");
		Assert.Contains("txt_score \"" + kills + "\"", Run("show UIRoot/StatsView"));
		Assert.Equal(50, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void WavesStepThroughTheNpcRowsUpToTheRoundCap()
	{
		EnterEndless();
		HashSet<string> npcs = new HashSet<string>();
		string output = "";
		for (int i = 0; i < 45; i++)
		{
			foreach (Monster m in Object.FindObjectsOfType<Monster>().Where(m => m.Blood > 0)) npcs.Add(m.CharacterData.npcData.Id);
			KillWave();
			output += Run("wait 1");
		}
		// Global 111 = 3 rounds: the loop ids 10001/10101 step to +1 and +2, then stay there.
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(2, Object.FindObjectOfType<CharacterLoader>().Endless_Round);
		Assert.Subset(new HashSet<string> { "10001", "10002", "10003", "10101", "10102", "10103" }, npcs);
		Assert.Contains("10003", npcs);
		Assert.Contains("10103", npcs);
	}

	[Fact]
	public void TestSceneListsFpsAndGunsEquipsAGunAtOnceAndUpSpeedsUp()
	{
		Start("FightScene_Test");
		string shown = Run("wait 3", "gui 切换UI", "wait 0.1", "show UIRoot/FightViewTest");
		Assert.Matches("GUI.Label \"\\d+ fps\"", shown);
		foreach (WeaponData w in GameData.Instance.weaponDataList)
			Assert.Contains("GUI.Button \"" + w.Id + " " + w.gunName + "\"", shown);
		Assert.False(GameObject.Find("UIRoot").transform.Find("FightView").gameObject.activeSelf);

		Profile profile = GameData.Instance.profileDictionary["0"];
		string first = profile.WeaponId[0];
		Run("gui 1004 Sniper", "wait 0.1");
		Assert.Equal(new[] { "1004", first }, profile.WeaponId.Take(2));
		Assert.Equal(GameData.Instance.weaponDataDictionary["1004"].capasity, GunBloodGameData.Instance.MainPlayer.Attacks.AmmoMax[0]);
		Assert.Matches("gun1 \"5/5 ", Run("show UIRoot/FightViewTest/gun1"));

		Run("key UpArrow", "wait 0.1", "keyup UpArrow");
		Assert.Equal(1.2f, Time.timeScale, 3);

		// The switch goes round: the next tap hides the panel and brings the fight HUD back.
		shown = Run("gui 切换UI", "wait 0.1", "show UIRoot");
		Assert.DoesNotContain("fps", shown);
		Assert.Contains("Button_stop", shown);
	}

	[Fact]
	public void TestSceneRightDragMovesTheCameraAndTheSliderSetsTheTimeScale()
	{
		Start("FightScene_Test");
		Run("wait 3");
		float x = Camera.main.transform.position.x;
		Run("key Mouse1", "touch 600 360", "wait 0.1", "touch 300 360", "wait 0.1", "untouch", "keyup Mouse1");
		Assert.True(Camera.main.transform.position.x > x + 2);

		Assert.Contains("Text \"TimeMachine: x0.5\"", Run("gui 切换UI", "wait 0.1", "slide UIRoot/FightViewTest/timeScale 0.5", "show UIRoot/FightViewTest/timeScale"));
		Assert.Equal(0.5f, Time.timeScale);
	}
}
