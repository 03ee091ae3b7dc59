/*
 * Table row for one character held in plain public fields: stats, AI speeds and ranges, resource
 * and attack ids, hit-part names and death settings. It has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// NPC表数据
/// </summary>
public class CharacterData
{ 
	public MonsterData monsterData; 
	public NPCData npcData;

	//float类型变量
	public float attackValue;
	public float defenceValue;
	public float hpValue;
	public int level;
	public string Id;//表中ID
	public string name;
	public string describe;
	public int count;
	public float bornGap;//出生间隔
	public CharacterType selfType;

	//AI属性
	public float speedforward;
	public float speedback;
	public float warningDistance;
	public float speedwarning;
	public string warningAnim;
	/// <summary>
	/// Holds one entry per attack range value; its length is not enforced here.
	/// </summary>
	public float[] attackDistance1;

	public string resourceFileName;
	public string attackId1;
	public string attackId2;//攻击效果

	public int clickCondition;
	//判断条件点击所用

	public string headHit;
	public string bodyHit;
	public string legHit;

	//deathType
	public DeathType deathType;

	public float Mass;

	public string DeathSpecialEffect;//死亡后生成特效
	public string[] deathTone;
}
