/*
 * Static helpers that turn the tables in GameData.Instance into runtime objects: copied or wrapped
 * character records, per-stage opponent lists, a random endless stage, a weighted random drop, and
 * projectile launch angles and speeds. The static constructor groups the drop table by the first
 * five characters of each id once, so GameData.Instance must already hold its tables before any
 * member here is first touched. The opponent-list, drop and projectile methods work through shared
 * static fields and return reused lists, so a result is overwritten by the next call and calls
 * must not interleave.
 */
using System.Collections.Generic;
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;

public class GameDataUtil
{
	#region CollectionRandom
	/// <summary>
	/// Each getter clears and refills its own list and returns that same instance, so a caller
	/// keeping the result sees it change on the next call for any stage.
	/// </summary>
	static List<CharacterUnit> opponentunitList_Pre = new List<CharacterUnit>(47);
	static List<CharacterUnit> opponentunitList_Init = new List<CharacterUnit>(47);
	static List<CharacterUnit> opponentunitList_Loop = new List<CharacterUnit>(47);
	static string[] str;

	/// <summary>
	/// 无尽关卡数的统计，方便随机
	/// </summary>
	private static int endlessStageCount;

	/// <summary>
	/// 无尽关卡list
	/// </summary>
	private static List<string> endlessStageList;

	/// <summary>
	/// 掉落包的ID与掉落的key，value跌落包id对应的具体信息
	/// dictionary是为了方便随机一个shanluo
	/// </summary>
	private static Dictionary<string, List<DropItem>> DropListDictionary = new Dictionary<string, List<DropItem>>(1);

	/// <summary>
	/// 掉落包的数据（从表读取来的）
	/// </summary>
	private static List<DropPackageData> dropPackDataList = GameData.Instance.dropPackageDataList;

	private static List<DropItem> dropList;

	private static DropItem dropItem;

	private static float chanceRemain;

	/// <summary>
	/// 	//比如1020001，我们只需要提取前五位，来将跌落信息存放到dictionary中
	/// </summary>
	private static string id5;
	#endregion

	/// <summary>
	/// Field initializers run before this body, so dropPackDataList is already bound when
	/// ToDropListDictionary runs; -1 in endlessStageCount marks the endless list as not built yet.
	/// </summary>
	static GameDataUtil()
	{
		//将掉落信息的表转换为词典的OJBK
		ToDropListDictionary();
		endlessStageCount = -1;
		endlessStageList = new List<string>(10);
	}

	/// <summary>
	/// Copies the listed fields one by one and appends "(Clone)" to Id, e.g. "M01" becomes
	/// "M01(Clone)"; a field added to CharacterData is only copied once it is listed here.
	/// </summary>
	public static CharacterData Clone(CharacterData characterData) {
		return new CharacterData
		{
			monsterData = characterData.monsterData,
			npcData = characterData.npcData,
			Id = characterData.Id + "(Clone)",
			attackDistance1 = characterData.attackDistance1,
			attackId1 = characterData.attackId1,
			attackId2 = characterData.attackId2,
			attackValue = characterData.attackValue,
			bodyHit = characterData.bodyHit,
			bornGap = characterData.bornGap,
			clickCondition = characterData.clickCondition,
			count = characterData.count,
			DeathSpecialEffect = characterData.DeathSpecialEffect,
			deathTone = characterData.deathTone,
			deathType = characterData.deathType,
			defenceValue = characterData.defenceValue,
			describe = characterData.describe,
			headHit = characterData.headHit,
			hpValue = characterData.hpValue,
			legHit = characterData.legHit,
			level = characterData.level,
			Mass = characterData.Mass,
			name = characterData.name,
			resourceFileName = characterData.resourceFileName,
			selfType = characterData.selfType,
			speedback = characterData.speedback,
			speedforward = characterData.speedforward,
			speedwarning = characterData.speedwarning,
			warningAnim = characterData.warningAnim,
			warningDistance = characterData.warningDistance
		};
	}

	public static CharacterData MonsterData2CharacterData(MonsterData monsterData) {
		return new CharacterData{
			Id = monsterData.Id,
			selfType = monsterData.selfType,
			resourceFileName = monsterData.resourceFileName,
			monsterData = monsterData,
		};
	}
	/// <summary>
	/// selfType and resourceFileName come from the monster entry keyed by npcData.characterId, so
	/// that key must exist or the lookup throws KeyNotFoundException.
	/// </summary>
	public static CharacterData NPCData2CharacterData(NPCData npcData) {
		return new CharacterData()
		{
			Id = npcData.Id,

			selfType = GameData.Instance.monsterDataDictionary[npcData.characterId].selfType,
			resourceFileName = GameData.Instance.monsterDataDictionary[npcData.characterId].resourceFileName,
			npcData = npcData,
		};
	}

	#region brand new stuffs
	public static GuideData CreateGuideData(string ID, string NextID, string IDJump, bool haveMask, bool touchButton, string imagePath, int handOffset_X)
	{
		GuideData guideData = new GuideData();
		guideData.Id = ID;
		guideData.NextID = NextID;
		guideData.IDJump = IDJump;
		guideData.haveAMask = haveMask;
		guideData.touchButton = touchButton;
		guideData.imagePath = imagePath;
		guideData.handOffsetX = handOffset_X;
		return guideData;
	}

	/// <summary>
	/// 根据stageId，生成出生前的敌人信息List
	/// 将从表目录中获取的stageData.opponentunitListPre信息来实现强转
	/// </summary>
	public static List<CharacterUnit> GetOpponentUnitList_Pre(string stageId)
	{
		opponentunitList_Pre.Clear();
		// The stage entry must exist; the array is flat id/x pairs, e.g. {"A","2.5","B","-1"}
		// gives unit A born at x 2.5 and unit B at x -1, with an odd trailing element ignored by
		// the integer division.
		str = GameData.Instance.stageDataDictionary[stageId].opponentunitListPre;
		for (int i = 0; i < str.Length / 2; i++)//如果str长度为0，那么就返回的是空的list
		{
			CharacterUnit characterUnit = new CharacterUnit();
			opponentunitList_Pre.Add(characterUnit);
			opponentunitList_Pre[i].Id = str[i * 2];
			opponentunitList_Pre[i].nextGap = 0;
			opponentunitList_Pre[i].useBornConfig = true;
			// InvariantCulture keeps "2.5" parsing the same on devices whose locale uses a decimal
			// comma; y and z of the born position are 0.
			opponentunitList_Pre[i].bornConfig = new BornConfig(new Vector3(float.Parse(str[i * 2 + 1], CultureInfo.InvariantCulture), 0));
		}
		return opponentunitList_Pre;
	}

	/// <summary>
	/// 根据stageId，生成关卡中途出现的敌人信息List
	/// </summary>
	public static List<CharacterUnit> GetOpponentUnitList_Loop(string stageId)
	{
		opponentunitList_Loop.Clear();
		// Here the pairs are id/gap instead, e.g. {"A","3","B","1.5"} gives gaps 3 and 1.5;
		// bornConfig stays null because useBornConfig is false.
		str = GameData.Instance.stageDataDictionary[stageId].opponentunitListLoop;
		for (int i = 0; i < str.Length / 2; i++)
		{
			CharacterUnit characterUnit = new CharacterUnit();
			opponentunitList_Loop.Add(characterUnit);
			opponentunitList_Loop[i].Id = str[i * 2];
			opponentunitList_Loop[i].nextGap = float.Parse(str[i * 2 + 1], CultureInfo.InvariantCulture);
			opponentunitList_Loop[i].useBornConfig = false;
		}
		return opponentunitList_Loop;
	}

	/// <summary>
	/// 随机一个无尽副本关的stageId
	/// </summary>
	public static string RandomAEndlessStage()
	{
		//如果是第一次执行这个方法，那么统计endlessStage的个数
		if (endlessStageCount == -1)
		{
			endlessStageCount = 0;
			for (int i = 0; i < GameData.Instance.stageDataList.Count; i++)
			{
				// Only ids whose first character is "9" count; the list is built on the first call
				// only, so later changes to stageDataList are not seen.
				if (GameData.Instance.stageDataList[i].Id.Substring(0, 1).Equals("9"))
				{
					endlessStageList.Add(GameData.Instance.stageDataList[i].Id);
					endlessStageCount++;
				}
			}
		}

		//如果有的话，那么肯定能够选出一个
		while (endlessStageCount != 0)
		{
			// The loop acts as an if and returns on its first pass; Random.Range with int bounds
			// excludes the upper bound, so the index stays inside the list.
			return endlessStageList[UnityEngine.Random.Range(0, endlessStageCount)];
		}
		//如果没有的话，抛出异常
		throw new Exception("没有无尽副本关");
	}


	/// <summary>
	/// 对GameData.Instance中的dropBagDataList表转换为Dictionary集合
	/// </summary>
	private static void ToDropListDictionary()
	{
		for (int i = 0; i < dropPackDataList.Count; i++)
		{
			// Rows are grouped by id prefix, e.g. "1020001" and "1020002" both land under "10200",
			// and keep table order within a group, which the cumulative walk in RandomADropPack
			// depends on.
			id5 = dropPackDataList[i].Id.Substring(0, 5);
			if (!DropListDictionary.ContainsKey(id5))
			{
				dropList = new List<DropItem>(10);
				dropItem = new DropItem();
				dropItem.id = dropPackDataList[i].Id;
				dropItem.cashType = dropPackDataList[i].cashType;
				dropItem.chance = dropPackDataList[i].chance;
				dropItem.currency = dropPackDataList[i].currency;
				dropList.Add(dropItem);
				DropListDictionary.Add(id5, dropList);
			}
			else
			{
				dropItem = new DropItem();
				dropItem.id = dropPackDataList[i].Id;
				dropItem.cashType = dropPackDataList[i].cashType;
				dropItem.chance = dropPackDataList[i].chance;
				dropItem.currency = dropPackDataList[i].currency;
				DropListDictionary[id5].Add(dropItem);
			}
		}
	}

	/// <summary>
	/// 根据掉落包的ID，随机其中的一个掉落
	/// </summary>
	public static DropItem RandomADropPack(string dropPackId)
	{
		// dropPackId must be a five-character group key as built above; an unknown key throws
		// KeyNotFoundException.
		dropList = DropListDictionary[dropPackId];
		chanceRemain = UnityEngine.Random.Range(0f, 1f);//取一个0到1.0之间的数
		// Cumulative walk: with chances 0.3 and 0.5 and a roll of 0.6, the first item is skipped
		// leaving 0.3, below 0.5, so the second is returned; a roll at or above the summed chances
		// falls through to null.
		for (int i = 0; i < dropList.Count; i++)
		{
			if (chanceRemain < dropList[i].chance)
			{
				return dropList[i];
			}
			else
			{
				chanceRemain -= dropList[i].chance;
			}
		}
		//如果没有命中任何物品的话，报null
		return null;
	}

	static Vector3 vector;
	static float angle;
	static float deltaTheta;
	static float theta;
	static float yy;
	static float criticalTheta;
	static float g;
	static float w;
	static float h;
	static float velocityX;
	static float velocityY;
	static Vector2 velocity;
	static float sin;
	static float cos;

	/// <summary>
	/// Changes newProjectileData.speed and newProjectileData.angle based on given startPoint and endPoint
	/// The projectile is determined to be fired with an angle to the others, with a proper speed to reach the endPoint
	/// BendFactor decides how steep the angle is
	/// </summary>
	public static void ChangeSpeedAndDegree(Vector3 startPoint, Vector3 endPoint, ref ProjectileData newProjectileData, float BendFactor = 0.2f) {
#region		ProjectileDataCalculation

		// Elevation is the angle between the vector and its horizontal projection, 0 to 90
		// degrees; theta lifts it toward 90 by BendFactor, e.g. a level target gives 0 + 90 * 0.2
		// = 18 degrees and one 45 degrees up gives 45 + 9 = 54.
		vector = endPoint - startPoint;
		angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
		deltaTheta = (90 - angle) * BendFactor;
		theta = angle + deltaTheta;
		yy = ((2 * startPoint.y - 2 * endPoint.y) * startPoint.x + (2 * endPoint.y * endPoint.x - 2 * startPoint.y * endPoint.x))
			/ ((startPoint.x - endPoint.x) * (startPoint.x - endPoint.x));
		yy = Mathf.Abs(yy);
		criticalTheta = Mathf.Atan(yy) * 180 / Mathf.PI;

		// Only x and y of the points feed the speed; Physics2D gravity points down, so g is
		// positive.
		g = -Physics2D.gravity.y;
		w = endPoint.x - startPoint.x;
		h = endPoint.y - startPoint.y;

		// From y = x tan(theta) - g x^2 / (2 vx^2) passing through (w, h), vx^2 = g w^2 / (2 w
		// tan(theta) - 2 h); a level target 10 units right at 18 degrees with g 9.81 gives
		// sqrt(981 / 6.50), about 12.3.
		if (w > 0) {
			velocityX = Mathf.Sqrt(g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) - 2 * h));
			newProjectileData.degree = theta;
		}
		else {
			// Mirrored case for a target to the left: velocityX is negative and the stored degree
			// is -theta.
			velocityX = -Mathf.Sqrt(-g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) + 2 * h));
			newProjectileData.degree = -theta;
		}
		velocityY = velocityX * Mathf.Tan(theta * Mathf.PI / 180);
		velocity = new Vector2(velocityX, velocityY);

		// Only the magnitude is stored, so the signs of the components do not matter; 12.3 / cos
		// 18 gives about 12.9.
		newProjectileData.speed = velocity.magnitude;
#endregion
	}

	/// <summary>
	/// Changes newProjectileData.degree based on given startPoint and endPoint
	/// The projectile is fired straight towards the endPoint
	/// </summary>
	/// <param name="startPoint">Start point.</param>
	/// <param name="endPoint">End point.</param>
	/// <param name="newProjectileData">New projectile data.</param>
	public static void ChangeDegreeAndRotation(Vector3 startPoint, Vector3 endPoint, ref ProjectileData newProjectileData) {
		// Angle of startPoint - endPoint against Vector3.left is 0 for a target straight right and
		// 180 straight left; targets below map to 360 minus it, so directly above gives 90 and
		// directly below 270.
		if (endPoint.y < startPoint.y) {
			newProjectileData.degree = 360 - Vector3.Angle(startPoint - endPoint, Vector3.left);
		}
		else {
			newProjectileData.degree = Vector3.Angle(startPoint - endPoint, Vector3.left);
		}
	}

	/// <summary>
	/// Returns a new instance Vector2 direction, represented by the given degree
	/// </summary>
	/// <returns>The to direction.</returns>
	/// <param name="degree">Degree.</param>
	public static Vector2 DegreeToDirection(float degree) {
		// Degrees become radians, so 0 gives (1, 0) and 90 about (0, 1), the same convention
		// ChangeDegreeAndRotation writes.
		sin = Mathf.Sin(degree * Mathf.PI / 180);
		cos = Mathf.Cos(degree * Mathf.PI / 180);
		return new Vector2(cos, sin);
	}

	#endregion
}
