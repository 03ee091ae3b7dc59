// [fight-world] Around the fighting: drops, the treasure, doors between floors and side rooms, the lift, the
// pause, the bag in a fight and the stories.
// Walking and shooting are fight-player's: "standing by" something puts the player at that x, and a kill goes
// through the game's own path (blood to zero, CharacterHurtBox.Damage, DeathMovement, Kill) with a known drop.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Fight-scene tests built on GameTest. Each test reaches a floor through the hub, changes the live
/// world directly (positions, blood, drops, bag counts), drives the game with Run commands, and
/// then checks the printed output and the profile. Several tests then call NewWorld on the same
/// save folder to check what was saved and what was not.
/// </summary>
public class FightWorldTests : GameTest
{
	/// <summary>
	/// This is read on every use, so after NewWorld it returns the new world's player rather than
	/// the one from before the restart.
	/// </summary>
	static Player MainPlayer => GunBloodGameData.Instance.MainPlayer;
	/// <summary>
	/// Profile "0" is looked up on every use. Some tests later read profileList[0] after a restart,
	/// to check the value loaded from the save rather than the one held in memory.
	/// </summary>
	static Profile Profile => GameData.Instance.profileDictionary["0"];

	// From a fresh save through the hub to the first floor of the main mission.
	void ToFirstFloor()
	{
		GoHome();
		// GoHome has already passed the opening story, so these taps go straight to the floor
		// screen and enter through the floor button at that path.
		Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3", "tap UIRoot/StageView/box_2/floorbg/content/Button_floor(Clone)", "wait 3");
	}

	// Main mission progress set to a floor, and that floor entered from the floor screen.
	void EnterFloor(string progress)
	{
		GoHome();
		// Progress is set before the taps below open the floor screen.
		Profile.MainMissionProgress = progress;
		Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3");
		Transform content = Host.Find("UIRoot/StageView/box_2/floorbg/content").transform;
		// Every floor button has the same clone name, so the one whose id matches is renamed to
		// give the tap a single target. If no id matches, the tap below finds nothing to press.
		foreach (Transform t in content) if (t.GetComponent<Button_floor>().id == progress) t.name = "floor";
		Run("tap UIRoot/StageView/box_2/floorbg/content/floor", "wait 3");
	}

	// The player stands at x long enough for the doors' and treasures' checks to run.
	string StandAt(float x)
	{
		// Only x changes. y is kept and z is set to 0. The one-second wait gives the proximity
		// checks a chance to run, so the door, treasure or lift icon appears before any tap.
		MainPlayer.transform.position = new Vector3(x, MainPlayer.transform.position.y, 0);
		return Run("wait 1");
	}

	/// <summary>
	/// The two outputs are joined, so a caller can check the whole move for "Exception" in one
	/// string.
	/// </summary>
	string GoThroughDoorAt(float x) => StandAt(x) + Run("tap DoorIcon(Clone)", "wait 1");

	// The floor's monsters killed, so that none holds the player.
	void KillAll()
	{
		foreach (Monster m in Object.FindObjectsOfType<Monster>()) Kill(m);
		// The wait gives the deaths time to play out before the next move or tap.
		Run("wait 3");
	}

	// The floor's monsters killed, the first with the drop of that row and the others with none.
	string KillAllWithOneDrop(DropPackageData row)
	{
		Monster[] monsters = Object.FindObjectsOfType<Monster>();
		// Clearing every drop first makes the result depend only on the given row. With three
		// monsters, only monsters[0] drops anything. The method throws if the floor has no
		// monster.
		foreach (Monster m in monsters) m.GetComponent<DropPack>().DropItem = null;
		// The drop copies the row's id, cash type, amount and chance, so the expected values can
		// be read from the same row.
		monsters[0].GetComponent<DropPack>().DropItem = new DropItem { id = row.Id, cashType = row.cashType, currency = row.currency, chance = row.chance };
		foreach (Monster m in monsters) Kill(m);
		// The wait is one second longer than in KillAll, so the drop has time to reach the player
		// before callers read gold or blood.
		return Run("wait 4");
	}

	/// <summary>
	/// Blood is zeroed first, and the hurt box's Damage then runs the kill through the same path a
	/// shot takes.
	/// </summary>
	static void Kill(Character c)
	{
		c.SetBlood(0);
		c.GetComponentInChildren<CharacterHurtBox>().Damage();
	}

	[Fact]
	public void KillingAMonsterWithAGoldDropRaisesTheSavedGold()
	{
		ToFirstFloor();
		// Gold is captured before the kills, so the check below is relative. If the profile holds
		// 500 and the row gives 10, the expected value is 510.
		int gold = Profile.Gold;
		DropPackageData row = GameData.Instance.dropPackageDataList.Single(d => d.Id == "1000101");
		string output = KillAllWithOneDrop(row);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(gold + row.currency, Profile.Gold);
		// TotalGold equals the single drop's amount, because every other monster's drop was
		// cleared.
		Assert.Equal(row.currency, DropPackManager.Instance.TotalGold);
		Assert.Contains("Text \"" + row.currency + "\"", Run("show UIRoot/FightView/normal/box_gold"));
		// A non-zero position shows that the drop manager was given a target for the gold box.
		Assert.NotEqual(Vector3.zero, DropPackManager.Instance.UI_gold_position);

		// The game restarts on the same save folder. Reading profileList[0] afterwards shows the
		// gold was written to disk, not only held in memory.
		NewWorld();
		Start();
		Run("wait 3");
		Assert.Equal(gold + row.currency, GameData.Instance.profileList[0].Gold);
	}

	[Fact]
	public void AHealthPackHealsAHurtPlayer()
	{
		ToFirstFloor();
		// Half blood leaves room for the heal.
		MainPlayer.SetBlood(MainPlayer.MaxBlood / 2);
		string output = KillAllWithOneDrop(GameData.Instance.dropPackageDataList.Single(d => d.Id == "1000102"));
		Assert.DoesNotContain("Exception", output);
		// The expected blood is half of max plus global "122" times max. For example, with max 200
		// and a value of 0.2 the result is 100 + 40 = 140, compared to three decimals.
		Assert.Equal(MainPlayer.MaxBlood / 2 + GameData.Instance.globalDataDictionary["122"].value * MainPlayer.MaxBlood, MainPlayer.Blood, 3);
	}

	[Fact]
	public void TappingTheTreasureIconPutsTheItemInTheBagAndItDoesNotComeBack()
	{
		ToFirstFloor();
		int count = GameData.Instance.itemRecordDataDictionary["104"].Quantity;
		// This effect object marks the first floor's unpicked treasure. Its absence after the pick
		// is the visible check.
		Assert.NotNull(GameObject.Find("chuanqishanguang(Clone)"));
		// At x 6 the player is close enough for the treasure icon to show.
		string output = StandAt(6) + Run("tap TreasureIcon(Clone)", "wait 1");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(count + 1, GameData.Instance.itemRecordDataDictionary["104"].Quantity);
		Assert.Null(GameObject.Find("chuanqishanguang(Clone)"));
		// The picked treasure no longer calls for the icon: a second tap there brings no toast.
		Assert.Null(FightSceneManager.Instance.TreasureManager.ShowIconTreasure);
		Assert.Contains("no active object", Run("tap TreasureIcon(Clone)", "wait 0.5", "show UIRoot/Toast"));

		// After a restart the treasure must stay gone. The count stays at count + 1 even after
		// another tap at the same spot, so the pick is saved and cannot be repeated.
		NewWorld();
		ToFirstFloor();
		Assert.Equal(count + 1, GameData.Instance.itemRecordDataDictionary["104"].Quantity);
		Assert.Null(GameObject.Find("chuanqishanguang(Clone)"));
		StandAt(6);
		Run("tap TreasureIcon(Clone)", "wait 1");
		Assert.Equal(count + 1, GameData.Instance.itemRecordDataDictionary["104"].Quantity);
	}

	[Fact]
	public void ATreasureStaysWhenItsItemIsFullInTheBag()
	{
		ToFirstFloor();
		// The bag count is set to the item's OverlyLine, so one more cannot be added and the pick
		// is refused.
		GameData.Instance.itemRecordDataDictionary["104"].Quantity = GameData.Instance.itemDataDictionary["104"].OverlyLine;
		string output = StandAt(6) + Run("tap TreasureIcon(Clone)", "wait 0.5", "show UIRoot/Toast");
		Assert.Contains("Toast\n  BG", output);
		// The toast shows localized text "0", and the effect object stays, so the treasure can
		// still be taken later.
		Assert.Contains("Text \"" + LTLocalization.GetText("0") + "\"", output);
		Assert.NotNull(GameObject.Find("chuanqishanguang(Clone)"));
		// Three seconds later the toast has closed.
		output += Run("wait 3", "show UIRoot/Toast");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("no active object", output);
		// Stage 1001's PropertyId1 is item 104, which ties the tested treasure to this floor's
		// stage data.
		Assert.Equal("104", GameData.Instance.stageDataDictionary["1001"].PropertyId1);
	}

	[Fact]
	public void TappingTheDoorIconMovesToTheNextFloorAndBack()
	{
		ToFirstFloor();
		// Standing one unit inside the right edge of the live move range reaches the door to the
		// next floor. Entering it updates the stage, the floor tip and the mission progress.
		string output = StandAt(FightSceneManager.Instance.PointConfig.MoveRangeX_Max - 1) + Run("tap DoorIcon(Clone)", "wait 1", "show UIRoot/FightView/Tip");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("1002", GunBloodGameData.Instance.currentStageId);
		Assert.Contains("Tip \"2 F\"", output);
		Assert.Equal("1002", Profile.MainMissionProgress);

		// One unit inside the left edge leads back. Progress stays at "1002", so going down never
		// lowers it.
		output = StandAt(FightSceneManager.Instance.PointConfig.MoveRangeX_Min + 1) + Run("tap DoorIcon(Clone)", "wait 1");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("1001", GunBloodGameData.Instance.currentStageId);
		Assert.Equal("1002", Profile.MainMissionProgress);

		// After a restart, the saved progress is still "1002".
		NewWorld();
		Start();
		Run("wait 3");
		Assert.Equal("1002", GameData.Instance.profileList[0].MainMissionProgress);
	}

	[Fact]
	public void ASideRoomDoorLeadsInAndBackWithTheFloorsLivingMonstersKept()
	{
		ToFirstFloor();
		// One monster is killed before leaving, so the count checked after the return can show
		// that this kill was kept.
		Kill(Object.FindObjectsOfType<Monster>().First());
		// x 10 on the first floor is where the side room's door shows.
		string output = Run("wait 3") + StandAt(10) + Run("tap DoorIcon(Clone)", "wait 1");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("10011", GunBloodGameData.Instance.currentStageId);
		// The player enters side room 10011 at x -3.
		Assert.Equal(-3, MainPlayer.transform.position.x);

		// The player is already at the arrival point, so the door shows without moving and leads
		// back.
		output = Run("wait 1", "tap DoorIcon(Clone)", "wait 1");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("1001", GunBloodGameData.Instance.currentStageId);
		// The player returns to x 10, the spot they left from.
		Assert.Equal(10, MainPlayer.transform.position.x);
		// After the return, the two loader lists together hold one entry, so the reload does not
		// bring back the monster killed before leaving.
		Assert.Equal(1, CharacterLoader.Instance.OpponentTeamList.Count + CharacterLoader.Instance.characterPositionList.Count);
		// Visiting a side room leaves mission progress unchanged.
		Assert.Equal("1001", Profile.MainMissionProgress);
	}

	[Fact]
	public void AKeyedDoorStaysShutWithAToastUntilItsKeyIsInTheBag()
	{
		ToFirstFloor();
		// Each floor is cleared before moving on, and the player then goes up to 1002.
		KillAll();
		GoThroughDoorAt(FightSceneManager.Instance.PointConfig.MoveRangeX_Max - 1);
		KillAll();
		// x 12 on floor 1002 is the keyed door. Without item 112 in the bag, the toast shows text
		// "116" and the stage stays 1002.
		string output = StandAt(12) + Run("tap DoorIcon(Clone)", "wait 0.5", "show UIRoot/Toast(Clone)");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("Text \"" + LTLocalization.GetText("116") + "\"", output);
		Assert.Equal("1002", GunBloodGameData.Instance.currentStageId);
		Assert.Contains("no active object", Run("wait 3", "show UIRoot/Toast(Clone)"));

		// The key lies in the first floor's side room.
		GoThroughDoorAt(FightSceneManager.Instance.PointConfig.MoveRangeX_Min + 1);
		// x 10 on 1001 is the side room door, as in the test above.
		GoThroughDoorAt(10);
		Assert.Equal("10011", GunBloodGameData.Instance.currentStageId);
		KillAll();
		// x 3 in the side room reaches the treasure that holds item 112.
		StandAt(3);
		Run("tap TreasureIcon(Clone)", "wait 1");
		Assert.Equal(1, GameData.Instance.itemRecordDataDictionary["112"].Quantity);
		// x -3, the arrival point, is the side room's way back. The player then goes back up to
		// 1002.
		GoThroughDoorAt(-3);
		GoThroughDoorAt(FightSceneManager.Instance.PointConfig.MoveRangeX_Max - 1);

		// With item 112 in the bag, the same door at x 12 leads to 10021.
		output = GoThroughDoorAt(12);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("10021", GunBloodGameData.Instance.currentStageId);
		// The key count is still 1, so passing the door does not use up the key.
		Assert.Equal(1, GameData.Instance.itemRecordDataDictionary["112"].Quantity);
	}

	[Fact]
	public void TheLiftListsItsFloorsAndAChoiceLoadsThatFloor()
	{
		// Floor 2001 is entered, and its lift is reached at x 4.41.
		EnterFloor("2001");
		Assert.Equal("2001", GunBloodGameData.Instance.currentStageId);
		string output = StandAt(4.41f) + Run("tap LiftIcon(Clone)", "wait 0.5", "tap UIRoot/LiftView/bg/return", "wait 0.5");
		// Closing the lift view with return restores timeScale 1 and hides the view.
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("no active object", Run("show UIRoot/LiftView"));
		// When the lift view is reopened it lists four floors and holds timeScale at 0 while it is
		// open.
		output += Run("tap LiftIcon(Clone)", "wait 0.5", "show UIRoot/LiftView");
		Assert.Contains("Text \"1F\"", output);
		Assert.Contains("Text \"B1\"", output);
		Assert.Contains("Text \"B2\"", output);
		Assert.Contains("Text \"B3\"", output);
		Assert.Equal(0, Time.timeScale);

		// Choosing B2 loads stage 1098 in the fight scene with the "B2" tip and starts time again.
		output += Run("tap B2Btn", "wait 3", "scene", "show UIRoot/FightView/Tip");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("FightScene\n", output);
		Assert.Equal("1098", GunBloodGameData.Instance.currentStageId);
		Assert.Contains("Tip \"B2\"", output);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeTogglesTheAudioResumesAndExitsHome()
	{
		ToFirstFloor();
		Monster monster = Object.FindObjectsOfType<Monster>().First();
		string output = Run("tap Button_stop", "wait 0.1");
		// x is read after the pause has taken effect. It is unchanged one second later, so paused
		// monsters do not move.
		float x = monster.transform.position.x;
		output += Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, monster.transform.position.x);
		// Background music "fightbg" is playing before the toggles.
		Assert.Contains("playing \"fightbg\"", Run("show Framework(Clone)"));
		// Both toggles are turned off, so nothing prints "playing" and both statuses are false.
		// The pause view shows localized texts "24" and "45".
		output += Run("tap Button_music", "tap Button_sound", "show UIRoot/Pause", "show Framework(Clone)");
		Assert.DoesNotContain("playing", output);
		Assert.False(AudioManager.Instance.MusicStatus);
		Assert.False(AudioManager.Instance.SoundStatus);
		Assert.Contains("Text \"" + LTLocalization.GetText("24") + "\"", output);
		Assert.Contains("Text \"" + LTLocalization.GetText("45") + "\"", output);

		// Continue restores time and hides the pause view.
		output += Run("tap Button_continue", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("no active object", Run("show UIRoot/Pause"));

		// In the main mission, this pause button goes home directly, with no question asked, and
		// time runs again.
		output += Run("tap Button_stop", "wait 0.5", "tap Button_suggestion", "wait 3", "scene");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("HomeScene\n", output);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ExitInEndlessAsksFirst()
	{
		GoHome();
		// The fight is entered through EndlessButton and paused there.
		Run("tap Button_start", "wait 1", "tap EndlessButton", "wait 4", "tap Button_stop", "wait 0.5");
		// In endless mode the same button first asks with text "117". Cancelling keeps the fight
		// scene and the pause view, and timeScale stays 0.
		string output = Run("tap Button_suggestion", "wait 0.5", "show UIRoot/CommonTipView");
		Assert.Contains("decribe \"" + LTLocalization.GetText("117") + "\"", output);
		output += Run("tap Button_cancel", "wait 0.5", "scene");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("FightScene\n", output);
		Assert.Contains("Button_continue", Run("show UIRoot/Pause"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheBagsMedKitHealsThePlayerInAFight()
	{
		ToFirstFloor();
		// Blood is set 60 below max. After one kit it is max - 10, so a kit restores 50. With max
		// 200, for example, 140 becomes 190.
		MainPlayer.SetBlood(MainPlayer.MaxBlood - 60);
		// Two kits are put in the bag, and the local keeps the starting count for the check after
		// use.
		int count = GameData.Instance.itemRecordDataDictionary["105"].Quantity = 2;
		Run("tap UIRoot/FightView/normal/package", "wait 0.5");
		// An open bag holds time at 0.
		Assert.Equal(0, Time.timeScale);
		const string Content = "UIRoot/PackageView/box_2/packagebg/mask/content";
		// The bag entries get unique names by item id, so "item105" can be tapped by path.
		foreach (Transform t in Host.Find(Content).transform) t.name = "item" + t.GetComponent<Package_item>().itemId;
		string output = Run("tap " + Content + "/item105", "wait 0.5", "show UIRoot/PackageView/box_2/packagedisplay");
		output += Run("tap UIRoot/PackageView/box_2/packagedisplay/use/usebtn", "wait 0.5");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(MainPlayer.MaxBlood - 10, MainPlayer.Blood);
		Assert.Equal(count - 1, GameData.Instance.itemRecordDataDictionary["105"].Quantity);
		// A second kit heals past the top: the bar shows full, no more.
		Assert.Contains("HPBarUp fill 1\n", Run("tap UIRoot/PackageView/box_2/packagedisplay/use/usebtn", "wait 0.5", "show Player - No.1/Canvas"));

		Run("tap UIRoot/PackageView/box_2/bg/Button_close", "wait 0.5");
		// Closing the bag resumes time.
		Assert.Equal(1, Time.timeScale);

		// Reopened after a treasure's item is picked up, the bag lists it with its new count.
		StandAt(6);
		Run("tap TreasureIcon(Clone)", "wait 1", "tap UIRoot/FightView/normal/package", "wait 0.5");
		// The renaming is repeated after reopening, so "item104" resolves in the list now shown.
		foreach (Transform t in Host.Find(Content).transform) t.name = "item" + t.GetComponent<Package_item>().itemId;
		Assert.Contains("Text \"" + GameData.Instance.itemRecordDataDictionary["104"].Quantity + "\"", Run("show " + Content + "/item104"));
	}

	[Fact]
	public void TheOpeningStoryShowsOnceOnAFreshProfile()
	{
		// Start is used instead of GoHome, so the story's taps are driven by hand.
		Start();
		string output = Run("wait 3");
		// Before it plays its picture is off, and taps on it don't reach its button.
		for (int i = 0; i < 3; i++) output += Run("tap StorySystem/Script01/Image", "wait 0.2");
		Assert.Contains("Script01\n    Image sprite \"story0\" fill 1 off interactable", Run("show StorySystem"));
		// Tapping the start view turns the image on and stops time.
		Assert.Contains("Image sprite \"story0\" fill 1 interactable", Run("tap Canvas/StartSceneView", "wait 3", "show StorySystem"));
		Assert.Equal(0, Time.timeScale);
		// Each tap advances one picture, "story1" and then "story2". The fourth tap closes the
		// story and time runs again.
		for (int i = 1; i < 3; i++) Assert.Contains("sprite \"story" + i + "\"", Run("tap StorySystem/Script01/Image", "wait 0.2", "show StorySystem"));
		output += Run("tap StorySystem/Script01/Image", "wait 0.2");
		Assert.DoesNotContain("Exception", output);
		Assert.Null(GameObject.Find("StorySystem/Script01"));
		Assert.Equal(1, Time.timeScale);

		// After a restart the opening story does not show again, and time runs normally.
		NewWorld();
		Start();
		Run("wait 3", "tap Canvas/StartSceneView", "wait 3");
		Assert.Null(GameObject.Find("StorySystem/Script01"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheBossFloorsStoryShowsThereAndLeadsToTheNext()
	{
		// Entering floor 1020 shows Script02 and stops time. Two taps end it.
		EnterFloor("1020");
		string output = Run("wait 0.5", "show StorySystem");
		Assert.Contains("Script02", output);
		Assert.Equal(0, Time.timeScale);
		for (int i = 0; i < 2; i++) output += Run("tap StorySystem/Script02/Image", "wait 0.2");
		Assert.DoesNotContain("Exception", output);
		Assert.Null(GameObject.Find("StorySystem/Script02"));
		Assert.Equal(1, Time.timeScale);
		// Afterwards the StoryHeader pref holds only "Script03".
		Assert.Equal(new[] { "Script03" }, PlayerPrefsX.GetStringArray("StoryHeader"));
	}

	[Fact]
	public void TheLastStoryReturnsHome()
	{
		Start();
		// The header is written between Start and NewWorld, so the fresh world finds "Script04"
		// when floor 3020 opens.
		PlayerPrefsX.SetStringArray("StoryHeader", new[] { "Script04" });
		NewWorld();
		EnterFloor("3020");
		string output = Run("wait 0.5", "show StorySystem");
		Assert.Contains("Script04", output);
		for (int i = 0; i < 2; i++) output += Run("tap StorySystem/Script04/Image", "wait 0.2");
		// Two taps and three seconds later the game is on HomeScene, and the header pref is empty.
		output += Run("wait 3", "scene");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("HomeScene\n", output);
		Assert.Empty(PlayerPrefsX.GetStringArray("StoryHeader"));
	}
}
