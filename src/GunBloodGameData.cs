/*
 * Scriptable data asset holding the current session's settings and shared references: user, game
 * mode, stage and difficulty, the main player and its strategy, plus HUD, gizmo and art arrays set
 * in the inspector. Instance is assigned only when Init runs, so it is null before that and refers
 * to the last asset initialised. IGunInfo is a plain get/set wrapper over a private field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

using StringDictionary = System.Collections.Generic.Dictionary<string, string>;

public class GunBloodGameData : XJScriptableObject
{
	public static GunBloodGameData Instance;
	[Header("用户ID")]
	public string userId;
	[Header("游戏模式")]
	public GameMode currentGameMode;
	[Header("关卡ID")]
	public string currentStageId;
	[Header("关卡难度")]
	public StageDifficulty currentStageDifficulty;
	[Header("无尽模式总击杀数")]
	public int EndlessTotalFuck;
	[Header("主角")]
	public Player MainPlayer;
	[Header("主角Strategy接口")]
	public IStrategy MainPlayerIStrategy;
	private IGunInfo iGunInfo;

	[Header("飘血首选项")]
	public HUDTextConfig BloodTextConfig;

	[Header("Gizmo首选项")]
	public GizmoConfig GizmoConfig;

	[Header("血条图")]
	public Sprite[] BloodBarSprite;

	[Header("头顶上图标")]
	public GameObject[] CharacterHeadIconPrefab;

	[Header("战斗场景预设体")]
	public GameObject[] BGPrefab;

	[Header("故事图")]
	public Sprite[] StorySprite;

	private GunBloodGameData()
	{

	}

	public override void Init()
	{
		base.Init();
		Instance = this;
	}

	public IGunInfo IGunInfo
	{
		get
		{
			return iGunInfo;
		}

		set
		{
			iGunInfo = value;
		}
	}
}
