/*
 * Holds one serializable set of per-mode scene values: spawn X positions, base and player
 * positions, movement and flight bounds, ground height and camera-follow settings.
 * SceneInfomation.Apply copies these into the fight manager and the camera during scene setup.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
[System.Serializable]
public class SceneConfig {
    [Header("配置备注")]
    public string ConfigName;

    [Header("友军出生点X")]
    public float TeammateBornPositionX;
    [Header("敌军出生点X")]
    public float EnemyBornPositionX;

    [Header("友军老家位置")]
    public Vector3 TeammateBasePosition;
    [Header("敌军老家位置")]
    public Vector3 EnemyBasePosition;
    [Header("主角位置")]
    public Vector3 MainPlayerPosition;
    [Header("移动范围 X最小值")]
    public float MoveRangeX_Min;
    [Header("移动范围 X最大值")]
    public float MoveRangeX_Max;

    [Header("移动范围 Y最大值")]
    public float FlyRangeY_Max;

    [Header("角色出生Y值起始偏移量")]
    public float CharacterBornPositionY;

    [Header("地面高度")]
    public float GroundY;

	[Header("相机移动插值速度")]
	public float speedLerp = 0.2f;
	public float orthogMin = 3.9f;          
	public float orthogMax = 4.9f;          

	[Header("活动限制区域 (0~1)")]
	public float limitArea_XminPercent = 0.2f;
	/// <summary>
	/// Declares three fields in one statement; limitArea_YminPercent has no initializer, so it is 0
	/// unless set in the Inspector.
	/// </summary>
	public float limitArea_XmaxPercent = 0.4f,
				limitArea_YminPercent,
                limitArea_YmaxPercent = 1;
    [Header("相机初始位置")]
    public Vector3 cameraInitPosition = Vector3.zero;

    [Header("摄像机可移动的区域")]
    public Rect worldArea = new Rect(0, -1, 20.68f, 2);
}
