// [fight-monsters] The monsters' side of the fight: they come, hit and grab the player, who breaks free by
// tapping fast; a Frost's breath freezes the player, a Mother calls a crawler; a dead player goes home.
// Then the buff rules the fight rests on: a buff does not stack or refresh, ends after its duration, and
// the anti-freeze buffs keep a freezing hit from freezing.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightMonstersTests : GameTest
{
	static Player Player => GunBloodGameData.Instance.MainPlayer;

	static Monster[] Monsters(string monsterId) =>
		UnityEngine.Object.FindObjectsOfType<Monster>().Where(m => m.CharacterData.monsterData.Id == monsterId).ToArray();

	// From a fresh save to the first open floor of the main mission, as the player taps there. With a
	// progress, the save has reached that floor first (3001: a Frost at 8 and a Mother at 14).
	string EnterFloor(string progress = null, Action atHome = null)
	{
		GoHome();
		atHome?.Invoke();
		if (progress != null) GameData.Instance.profileList[0].MainMissionProgress = progress;
		string output = Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3", "tap UIRoot/StageView/box_2/floorbg/content/Button_floor(Clone)", "wait 3");
		Assert.Equal(progress ?? "1001", GunBloodGameData.Instance.currentStageId);
		return output;
	}

	// Lets the fight go on until done holds, at most that many seconds; returns what was printed.
	string RunUntil(Func<bool> done, float seconds)
	{
		string output = "";
		for (float t = 0; t < seconds && !done(); t += 0.1f) output += Run("wait 0.1");
		Assert.True(done(), "not within " + seconds + " s");
		return output;
	}

	[Fact]
	public void LeftAloneThePlayerIsHitAndAtZeroTheGameGoesHome()
	{
		EnterFloor();
		Player player = Player;
		string output = RunUntil(() => player.Blood < player.MaxBlood, 10);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Monster>(), m => Mathf.Abs(m.transform.position.x - player.transform.position.x) < 2);
		Assert.Matches("HPBarUp fill 0\\.9", Run("show Player - No.1/Canvas"));

		output += RunUntil(() => FightSceneManager.Instance.GameEnd, 90);
		Assert.Equal(0, player.Blood);
		output += Run("wait 1.3", "scene");
		Assert.EndsWith("FightScene\n", output);
		output += Run("wait 1", "scene");
		Assert.EndsWith("HomeScene\n", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AGrabStartsTheStruggleAndTheTapsItNeedsFreeThePlayerAndKillTheMonster()
	{
		EnterFloor();
		Player player = Player;
		RunUntil(() => player.CurrentMovement == player.StruggleMovement, 20);
		Monster walker = player.StruggleMovement.StruggleMonster;
		Assert.Equal("100", walker.CharacterData.monsterData.Id);

		int taps = walker.CharacterData.monsterData.clickCondition;
		for (int i = 1; i < taps; i++) Run("touch 640 360", "wait 0.05", "untouch", "wait 0.05");
		Assert.Same(player.StruggleMovement, player.CurrentMovement);
		Assert.False(walker.IsDead);

		string output = Run("touch 640 360", "wait 0.05", "untouch", "wait 0.05");
		Assert.True(walker.IsDead);
		Assert.Equal(0, walker.Blood);
		output += RunUntil(() => player.CurrentMovement == player.IdleMovement, 2);
		Assert.True(player.Blood > 0);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AFrostsBreathFreezesThePlayerForTwoSeconds()
	{
		EnterFloor("3001");
		Player player = Player;
		string output = RunUntil(() => player.ContainsBuff(BuffType.Buff_Freeze), 10);
		Assert.Contains("bingdong(Clone)", Run("show Player - No.1"));

		// Held back (as the left pad does), a frozen player does not move until the freeze is over.
		player.Input.HorizontalAxis = -1;
		float x = player.transform.position.x;
		output += Run("wait 1.5");
		Assert.Equal(x, player.transform.position.x);
		Assert.True(player.ContainsBuff(BuffType.Buff_Freeze));
		output += Run("wait 0.6");
		Assert.False(player.ContainsBuff(BuffType.Buff_Freeze));
		Assert.DoesNotContain("bingdong(Clone)", Run("show Player - No.1"));
		output += Run("wait 0.3");
		Assert.True(player.transform.position.x < x);

		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AMotherCallsACrawlerWhenItComes()
	{
		// Her call is a passive attack whose box hits only herself and carries the summon buff (NPC 10302);
		// her defence equals her attack, so it costs her nothing.
		string output = EnterFloor("3001");
		Monster mother = Monsters("104").Single();
		Monster crawler = Monsters("103").Single();
		Assert.Contains(mother.name + "召唤了一只小爬虫", output);
		Assert.Contains(crawler, CharacterLoader.Instance.OpponentTeamList);
		Assert.Equal(3, CharacterLoader.Instance.OpponentTeamList.Count);
		Assert.Equal(mother.MaxBlood, mother.Blood);
		Assert.DoesNotContain("Exception", output);
	}

	// A Walker whose claw shoots instead of striking: after its after-roll the attack ends, as after a strike.
	[Fact]
	public void AProjectileAttackEndsAfterItsAfterRoll()
	{
		EnterFloor();
		Monster walker = Monsters("100").Single();
		AttackData claw = walker.Attacks.AttackList[0].attackData;
		claw.propType = PropType.Projectile;
		claw.segments = new[] { "20001" };
		walker.CharacterData.monsterData.Probability1 = 1;
		string output = RunUntil(() => walker.Attacks.RollState == RollState.AFTER_ATTACK, 20);
		Assert.True(walker.Attacks.IsAttacking);
		output += RunUntil(() => !walker.Attacks.IsAttacking, 5);
		Assert.DoesNotContain("Exception", output);
	}

	// A damage box with a hit effect: a Walker's strike (no projectile, so no collider) and a box made at a
	// place (no owner given) both show the effect and hit.
	[Fact]
	public void DamageBoxesWithAnEffectShowItAndHit()
	{
		EnterFloor();
		Player player = Player;
		Monster walker = Monsters("100").Single();
		DamageBoxData strike = GameData.Instance.damageBoxDataDictionary["31001"];
		strike.effectResourcePath = "HandGunSE";
		walker.transform.position = player.transform.position - new Vector3(walker.FacingDirection * 0.8f, 0, 0);
		DamageBox_Warrior.CreateDamageBox(strike, walker, new DamageBoxInfo());
		string output = Run("wait 0.1");
		Assert.True(player.Blood < player.MaxBlood);
		Assert.Contains("HandGunSE", Run("show"));

		DamageBoxData shot = GameData.Instance.damageBoxDataDictionary["30001"];
		shot.effectResourcePath = "HandGunSE";
		DamageBox_Warrior.CreateDamageBox(shot, walker.transform.position, new DamageBoxInfo());
		output += Run("wait 0.1");
		Assert.True(walker.Blood < walker.MaxBlood);
		Assert.DoesNotContain("Exception", output);
	}

	// A lasting range box of the player: two monsters in it are hit in one frame; one that comes in later
	// is hit then, and the first two are not hit again.
	[Fact]
	public void ALastingRangeBoxHitsALaterComerAndNotTheFirstTwoAgain()
	{
		EnterFloor("3001");
		Player player = Player;
		Monster frost = Monsters("102").Single(), mother = Monsters("104").Single(), crawler = Monsters("103").Single();
		DamageBoxData range = GameData.Instance.damageBoxDataDictionary["30001"];
		range.attackCountType = AttackCountType.RangeAttack;
		range.duration = 5;
		range.boxSize = new Vector2(4, 4);
		Vector3 at = player.transform.position + new Vector3(10, 0, 0);
		DamageBox_Warrior.CreateDamageBox(range, at, new DamageBoxInfo());
		frost.transform.position = at - new Vector3(1, 0, 0);
		mother.transform.position = at - new Vector3(0.5f, 0, 0);
		crawler.transform.position = at + new Vector3(20, 0, 0);
		string output = Run("wait 0.02");
		float frostBlood = frost.Blood, motherBlood = mother.Blood;
		Assert.True(frostBlood < frost.MaxBlood);
		Assert.True(motherBlood < mother.MaxBlood);

		crawler.transform.position = at + new Vector3(1.5f, 0, 0);
		output += Run("wait 0.02");
		Assert.True(crawler.Blood < crawler.MaxBlood);
		Assert.Equal(frostBlood, frost.Blood);
		Assert.Equal(motherBlood, mother.Blood);
		Assert.DoesNotContain("Exception", output);
	}

	// A Walker with a call (a passive attack, as the Mother's) in its second slot: it calls on coming, and
	// its third slot is still its grab.
	[Fact]
	public void APassiveAttackKeepsItsSlotSoTheGrabStaysThird()
	{
		string output = EnterFloor(null, () =>
		{
			MonsterData data = GameData.Instance.monsterDataDictionary["100"];
			data.attackId2 = "104001";
			data.Probability2 = 0;
		});
		Player player = Player;
		Monster walker = Monsters("100").Single();
		Assert.Contains(walker.name + "召唤了一只小爬虫", output);
		output += RunUntil(() => player.CurrentMovement == player.StruggleMovement, 30);
		Assert.Same(walker, player.StruggleMovement.StruggleMonster);
		Assert.Equal("100003", walker.Attacks.AttackList[2].attackData.Id);
		Assert.DoesNotContain("Exception", output);
	}

	// A hit that empties a frozen player's blood: the freeze ends the player, and the fail flow still goes home.
	[Fact]
	public void APlayerKilledWhileFrozenStillFailsAndGoesHome()
	{
		EnterFloor("3001");
		Player player = Player;
		RunUntil(() => player.ContainsBuff(BuffType.Buff_Freeze), 10);
		player.SetBlood(1, false);
		DamageBox_Warrior.CreateDamageBox(GameData.Instance.damageBoxDataDictionary["31001"], Monsters("102").Single(), new DamageBoxInfo());
		string output = RunUntil(() => FightSceneManager.Instance.GameEnd, 10);
		Assert.Equal(0, player.Blood);
		output += Run("wait 2.5", "scene");
		Assert.EndsWith("HomeScene\n", output);
		Assert.DoesNotContain("Exception", output);
	}

	// The Frost's AI row: one dodge at 100 % per target, so it dodges after its first attack only.
	[Fact]
	public void AFrostDodgesAfterItsFirstAttackOnly()
	{
		EnterFloor("3001");
		Monster frost = Monsters("102").Single();
		RunUntil(() => frost.CurrentMovement == frost.Attacks, 10);
		RunUntil(() => frost.CurrentMovement != frost.Attacks, 5);
		Assert.Same(frost.DodgeMovement, frost.CurrentMovement);
		Vector3 start = frost.transform.position;
		Run("wait 0.25");
		Assert.True((frost.transform.position - start).magnitude > 0.2f);

		RunUntil(() => frost.CurrentMovement == frost.Attacks, 10);
		RunUntil(() => frost.CurrentMovement != frost.Attacks, 5);
		Assert.Same(frost.IdleMovement, frost.CurrentMovement);
	}

	// Taken again from the pool while it waits after an attack, the Frost still comes on and attacks.
	[Fact]
	public void AMonsterTakenFromThePoolWhileWaitingAfterAnAttackAttacksAgain()
	{
		EnterFloor("3001");
		Monster frost = Monsters("102").Single();
		RunUntil(() => frost.CurrentMovement == frost.Attacks, 10);
		frost.ReturnToPool();
		Assert.Same(frost, CharacterLoader.Instance.GenerateOneUnit(frost.CharacterData, TeamType.Opponent));
		string output = RunUntil(() => frost.CurrentMovement == frost.Attacks, 10);
		Assert.DoesNotContain("Exception", output);
	}

	// A grab pauses the world but the two it names; with more named, each of them is spared as well.
	[Fact]
	public void PausingTheWorldSparesEveryCharacterNamed()
	{
		EnterFloor();
		Monster[] monsters = UnityEngine.Object.FindObjectsOfType<Monster>();
		Assert.True(monsters.Length > 1);
		Player.TimeController.PauseWorld(new Character[] { Player }.Concat(monsters).ToArray());
		Assert.Equal(1, Player.TimeScale);
		Assert.All(monsters, m => Assert.Equal(1, m.TimeScale));
	}

	[Fact]
	public void ASecondFreezeNeitherStacksNorRefreshesAndTheFreezeEndsAfterItsDuration()
	{
		EnterFloor();
		Player player = Player;
		Monster walker = Monsters("100").Single();
		BuffData freeze = GameData.Instance.buffDataDictionary["3"];

		BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(freeze), walker, player);
		Assert.Equal(0, player.TimeScale);
		Run("wait 1");
		BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(freeze), walker, player);
		Assert.Single(player.GetComponents<Buff_Freeze>());
		Assert.Single(player.BuffList.OfType<Buff_Freeze>());

		Run("wait 1.05");
		Assert.Empty(player.GetComponents<Buff_Freeze>());
		Assert.False(player.ContainsBuff(BuffType.Buff_Freeze));
		Assert.Equal(1, player.TimeScale);
	}

	// Buff 1 is the dizzy buff of one second: it runs and ends without an error.
	[Fact]
	public void ADizzyBuffEndsAfterItsDuration()
	{
		EnterFloor();
		Player player = Player;
		BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(GameData.Instance.buffDataDictionary["1"]), Monsters("100").Single(), player);
		string output = Run("wait 1.05");
		Assert.Empty(player.GetComponents<Buff_Dizzy>());
		Assert.False(player.ContainsBuff(BuffType.Buff_Dizzy));
		Assert.DoesNotContain("Exception", output);
	}

	// Removing all buffs, as a spawn does, ends a freeze: the player moves again.
	[Fact]
	public void RemovingAllBuffsUnfreezesThePlayer()
	{
		EnterFloor();
		Player player = Player;
		BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(GameData.Instance.buffDataDictionary["3"]), Monsters("100").Single(), player);
		Run("wait 0.5");
		BuffSystem.GetInstance().ForceRemoveAllBuff(player);
		Assert.Equal(1, player.TimeScale);
		player.Input.HorizontalAxis = -1;
		float x = player.transform.position.x;
		Run("wait 0.3");
		Assert.True(player.transform.position.x < x);
	}

	[Theory]
	[InlineData(BuffType.Buff_AntiFreeze)]
	[InlineData(BuffType.Buff_AntiFreeze_Temp)]
	public void AnAntiFreezeBuffKeepsTheFrostsHitFromFreezing(BuffType anti)
	{
		EnterFloor("3001");
		Player player = Player;
		Monster frost = Monsters("102").Single();
		BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(BuffSystem.GetInstance().CreateDefaultBuffData(anti)), player, player);
		RunUntil(() => frost.Attacks.ThisAttackDamagedCharacterList.Contains(player), 10);
		Run("wait 0.1");
		Assert.True(player.Blood < player.MaxBlood);
		Assert.False(player.ContainsBuff(BuffType.Buff_Freeze));

		BuffSystem.GetInstance().ForceRemoveSingleBuff(anti, player);
		RunUntil(() => player.ContainsBuff(BuffType.Buff_Freeze), 10);
	}
}
