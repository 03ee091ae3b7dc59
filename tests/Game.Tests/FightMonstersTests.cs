using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightMonstersTests : GameTest
{
	readonly ITestOutputHelper log;
	public FightMonstersTests(ITestOutputHelper log) { this.log = log; }

	string EnterFirstFloor(string progress = null)
	{
		GoHome();
		if (progress != null) GameData.Instance.profileList[0].MainMissionProgress = progress;
		return Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3", "tap UIRoot/StageView/box_2/floorbg/content/Button_floor(Clone)", "wait 3");
	}

	[Fact]
	public void Explore()
	{
		log.WriteLine(EnterFirstFloor("3001")); log.WriteLine(GunBloodGameData.Instance.currentStageId);
		Player p = GunBloodGameData.Instance.MainPlayer;
		bool tapped = false;
		for (int i = 0; i < 240 && p != null; i++)
		{
			string o = Run("wait 0.25");
			if (false && !tapped && p.CurrentMovement == p.StruggleMovement) { tapped = true; for (int k = 0; k < 12; k++) o += Run("touch 640 360", "wait 0.05", "untouch", "wait 0.05"); }
			string ms = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Monster>().Select(m => m.name + " x" + m.transform.position.x.ToString("0.0") + " " + (m.CurrentMovement == null ? "-" : m.CurrentMovement.GetType().Name) + " hp" + m.Blood + " " + m.AnimationState + " " + string.Join(",", m.BuffList.Select(b => b.GetType().Name))));
			log.WriteLine(i * 0.25 + "s P " + p.transform.position.x.ToString("0.0") + " " + (p.CurrentMovement == null ? "-" : p.CurrentMovement.GetType().Name) + " hp" + p.Blood + " ts" + p.TimeScale + " " + string.Join(",", p.BuffList.Select(b => b.GetType().Name)) + " :: " + ms + " " + o.Replace("\n", " / "));
		}
	}
}
