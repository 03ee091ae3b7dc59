// [fight-player] The player's side of the fight on the first floor: the pads move the player, a touch on a
// monster fires at it, reload and switch, hits by body part up to death, and the floor clear; then the
// branches of the damage rule in CharacterHurtBox.Damage.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightPlayerTests : GameTest
{
	Player player;
	Monster near, far;

	// From a fresh save to the first floor, with its two monsters (nearest first) coming in.
	void EnterFirstFloor(System.Action atHome = null)
	{
		GoHome();
		atHome?.Invoke();
		Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3", "tap UIRoot/StageView/box_2/floorbg/content/Button_floor(Clone)", "wait 3");
		player = GunBloodGameData.Instance.MainPlayer;
		Monster[] monsters = Object.FindObjectsOfType<Monster>().OrderBy(m => m.transform.position.x).ToArray();
		near = monsters[0];
		far = monsters[1];
	}

	// A finger on the centre of the monster's collider of that part, as a player touches it, then lifted.
	string Shoot(Character target, string part)
	{
		Collider2D c = target.ColliderController.ColliderBoxDictionary[part];
		Vector3 s = Camera.main.WorldToScreenPoint(c.transform.TransformPoint(c.offset));
		return Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", s.x, s.y), "wait 0.1", "untouch", "wait 0.6");
	}

	float Factor(string id) => GameData.Instance.globalDataDictionary[id].value;

	string Ammo() => Run("show UIRoot/FightView/attack/bullet/num").Trim();

	[Fact]
	public void PadsMoveThePlayerAndReleaseStopsIt()
	{
		EnterFirstFloor();
		float x0 = player.transform.position.x;
		Run("press right", "wait 1");
		float x1 = player.transform.position.x;
		Vector3 aim = player.ShootController.AimPoint;
		Run("release right", "wait 0.5");
		Assert.True(x1 > x0 + 1f);
		Assert.Equal(x1, player.transform.position.x);
		Assert.Equal(aim, player.ShootController.AimPoint);
		Run("press left", "wait 0.5", "release left", "wait 0.5");
		Assert.True(player.transform.position.x < x1 - 0.5f);
	}

	// A point the character's prefab lacks is made once, and the same one is given after.
	[Fact]
	public void APointMadeOnDemandIsMadeOnce()
	{
		EnterFirstFloor();
		Transform point = player.PointController.GetPoint("FreezePoint");
		Assert.Same(point, player.PointController.GetPoint("FreezePoint"));
		Assert.Single(point.parent.Cast<Transform>(), t => t.name == "FreezePoint");
	}

	[Fact]
	public void TouchOnAMonsterFiresOneShotAtIt()
	{
		EnterFirstFloor();
		Assert.Equal("num \"12/12\"", Ammo());
		string output = Shoot(near, "Body");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("num \"11/12\"", Ammo());
		Assert.Equal(near.MaxBlood - (player.AttackValue - near.DefenceValue) * Factor("12"), near.Blood);
		Assert.Equal(far.MaxBlood, far.Blood);
	}

	[Fact]
	public void HeadHitsTakeMoreThanBodyHitsAndEnoughHitsKill()
	{
		EnterFirstFloor();
		float head = (player.AttackValue - near.DefenceValue) * Factor("11");
		float body = (player.AttackValue - near.DefenceValue) * Factor("12");
		Assert.True(head > body);
		Shoot(near, "Head");
		Assert.Equal(near.MaxBlood - head, near.Blood);
		Assert.Contains("HPBarUp fill " + (near.Blood / near.MaxBlood).ToString("0.###", CultureInfo.InvariantCulture), Run("show " + near.name + "/Canvas"));

		// The first floor's nearest monster falls to one head and one body hit.
		Shoot(near, "Body");
		string shown = Run("show UIRoot/FightView");
		Assert.Contains("Text \"-" + head + "\"", shown);
		Assert.Contains("Text \"-" + body + "\"", shown);
		Assert.Equal(0, near.Blood);
		Assert.Same(near.DeathMovement, near.CurrentMovement);
		Assert.DoesNotContain(near, CharacterLoader.Instance.OpponentTeamList);
	}

	[Fact]
	public void ReloadRefillsTheClipAfterItsTimeAndSwitchChangesTheGun()
	{
		EnterFirstFloor();
		Shoot(far, "Body");
		Assert.Equal("num \"11/12\"", Ammo());
		Run("tap UIRoot/FightView/attack/bullet", "wait 0.5");
		Assert.Equal("num \"11/12\"", Ammo());
		Run("wait " + GameData.Instance.weaponDataDictionary["1001"].clipFedTime.ToString(CultureInfo.InvariantCulture));
		Assert.Equal("num \"12/12\"", Ammo());

		Run("tap UIRoot/FightView/attack/gunchange", "wait 1");
		Assert.Equal(1, player.ShootController.CurrentWeaponIndex);
		Assert.Equal("num \"30/30\"", Ammo());
		Assert.Equal("idle1002", player.transform.Find("Skeleton/Body").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
	}

	[Fact]
	public void HoldingFireWithThePistolStillTakesReloadAndSwitch()
	{
		EnterFirstFloor();
		Collider2D c = far.ColliderController.ColliderBoxDictionary["Body"];
		Vector3 s = Camera.main.WorldToScreenPoint(c.transform.TransformPoint(c.offset));
		Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", s.x, s.y), "wait 1");
		Assert.Equal("num \"11/12\"", Ammo());
		Run("tap UIRoot/FightView/attack/bullet", "wait " + (GameData.Instance.weaponDataDictionary["1001"].clipFedTime + 0.5f).ToString(CultureInfo.InvariantCulture));
		Assert.Equal("num \"12/12\"", Ammo());
		Run("tap UIRoot/FightView/attack/gunchange", "wait 1", "untouch");
		Assert.Equal(1, player.ShootController.CurrentWeaponIndex);
	}

	[Fact]
	public void KillingEveryMonsterClearsTheFloorAndShowsTheClearCard()
	{
		EnterFirstFloor();
		for (int i = 0; i < 4 && near.Blood > 0; i++) Shoot(near, "Head");
		Assert.False(GameData.Instance.stageDataDictionary["1001"].Clear);
		for (int i = 0; i < 4 && far.Blood > 0; i++) Shoot(far, "Head");
		Assert.Contains("clear(Clone)", Run("wait 0.3", "show UIRoot/FightView"));
		Assert.True(GameData.Instance.stageDataDictionary["1001"].Clear);

		// Saved: a new start of the game reads the floor as cleared; the next floor opens only through its door.
		NewWorld();
		GoHome();
		Assert.True(GameData.Instance.stageDataDictionary["1001"].Clear);
		Assert.EndsWith("disabled", Run("tap Button_start", "wait 1", "tap QuickButton", "wait 3", "show Button_floor(Clone)#2").Split('\n')[0]);
	}

	// A gun whose skill is another gun's shot (the Uzi firing the Pistol's): it keeps its own clip and
	// stays the equipped gun.
	[Fact]
	public void AGunFiringAnotherGunsShotKeepsItsOwnClipAndStaysEquipped()
	{
		EnterFirstFloor(() => GameData.Instance.weaponDataDictionary["1002"].skillID = "1001");
		Assert.Equal(new[] { "1001", "1002" }, GameData.Instance.profileDictionary["0"].WeaponId.Take(2));
		Run("tap UIRoot/FightView/attack/gunchange", "wait 1");
		Assert.Equal("num \"30/30\"", Ammo());
		Assert.Equal("1002", player.ShootController.CurrentWeaponDataId);
	}

	// A shot leaves from its base point moved by the projectile's offset, up as well as forward.
	[Fact]
	public void AShotStartsAtItsOffsetFromTheBasePoint()
	{
		EnterFirstFloor();
		ProjectileData shot = GameData.Instance.projectileDataDictionary["20001"];
		shot.projectileOffset = new Vector2(0.5f, 0.5f);
		Vector3 start = player.transform.position + new Vector3(0, 1, 0);
		Projectile_Evo.CreateProjectile(shot, player, new ProjectileInfo { AttackId = "1001", basePosition = start, direction = Vector2.right, orderInTeam = new int2(1, 1) }, null);
		Vector3 at = Object.FindObjectsOfType<Projectile_Evo>().Single().transform.position;
		Assert.Equal(start.x + 0.5f * player.FacingDirection, at.x, 3);
		Assert.Equal(start.y + 0.5f, at.y, 3);
	}

	// ---- the damage rule, through CharacterHurtBox.Damage with a damage box of the attacker ----

	// A damage box of the table, with its count type set (a single-target box or a range attack).
	static DamageBoxData Box(string id, AttackCountType count)
	{
		string line = Resources.Load<TextAsset>("GameData/Table/DamageBoxData").text.Split('\n').First(l => l.StartsWith(id + "\t"));
		DamageBoxData data = new DamageBoxData(line.Trim());
		data.attackCountType = count;
		return data;
	}

	// The blood the target loses to one hit on that part from a box of the attacker.
	static float Hit(Character target, Character by, string part, DamageBoxData data)
	{
		DamageBox_Warrior box = new GameObject("box").AddComponent<DamageBox_Warrior>();
		box.Init(data, by, new DamageBoxInfo());
		float before = target.Blood;
		target.CharacterHurtBox.Damage(new DamageInfo(box) { HurtPart = part, Collider2D = target.ColliderController.ColliderBoxDictionary["Body"] });
		return before - target.Blood;
	}

	[Fact]
	public void ThePlayersHitsAreScaledByPartAndTheMonstersAreNot()
	{
		EnterFirstFloor();
		DamageBoxData single = Box("30001", AttackCountType.One);
		float difference = player.AttackValue - far.DefenceValue;
		Assert.Equal(Mathf.Round(difference * Factor("13")), Hit(far, player, "LeftLeg_0", single));
		Assert.Equal(Mathf.Round(difference * Factor("11")), Hit(near, player, "Head", single));
		Assert.Equal(near.AttackValue - player.DefenceValue, Hit(player, near, "Head", Box("31001", AttackCountType.One)));
	}

	[Fact]
	public void InvinciblePartsTakeNothingFromSingleHitsAndTheBodyShareFromRangeHits()
	{
		EnterFirstFloor();
		Assert.Equal(0, Hit(near, player, "Invincible1", Box("30001", AttackCountType.One)));
		Assert.Equal(near.MaxBlood, near.Blood);
		Assert.Equal((player.AttackValue - near.DefenceValue) * Factor("12"), Hit(near, player, "Invincible1", Box("30001", AttackCountType.RangeAttack)));
	}

	[Fact]
	public void DefenceAboveAttackHealsUpToMaxBlood()
	{
		EnterFirstFloor();
		DamageBoxData single = Box("30001", AttackCountType.One);
		Hit(near, player, "Body", single);
		near.DefenceValue = player.AttackValue + 15;
		Assert.Equal(-15, Hit(near, player, "Body", single));
		float missing = near.MaxBlood - near.Blood;
		Assert.True(missing < 15);
		Assert.Equal(-missing, Hit(near, player, "Body", single));
		Assert.Equal(near.MaxBlood, near.Blood);
	}
}
