/*
 * Finds the scene's background component and copies the SceneConfig entry for the current game
 * mode into the fight manager's PointConfig and the camera's follow settings. Apply finds its
 * targets through static lookups: the main camera's CameraMove, the object tagged BGRoot, and the
 * SceneInfomation on that root's only child. A failed lookup logs an error and returns early, so
 * nothing is copied. The found component stays in a static field, so GetCurrentSceneInfomation can
 * later return the current mode's entry without searching again.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

public class SceneInfomation : MonoBehaviour{
    /// <summary>
    /// Indexed by the integer value of GunBloodGameData.Instance.currentGameMode, so an entry is
    /// needed for each mode value used; a value at or past the array length throws.
    /// </summary>
    public SceneConfig[] SceneConfig;
	/// <summary>
	/// Static state shared by all instances and reassigned on each Apply; info keeps the result of
	/// the last lookup that reached it, even when that result was null.
	/// </summary>
	static CameraMove cameraMove;
	static SceneInfomation info;
	static GameObject BGRoot;
	static Transform BG;
	public static void Apply() {
		if(FightSceneManager.Instance == null) {
			Debugx.LogError("FightSceneManager.Instance == null");
			return;
		}
		cameraMove = Camera.main.GetComponent<CameraMove>();
		if(cameraMove == null) {
			Debugx.LogError("CameraMove == null");
			return;
		}
		BGRoot = GameObject.FindWithTag("BGRoot");
		if (BGRoot == null) {
			Debugx.LogError("BGRoot == null");
			return;
		}
		// Exactly one child is required because the config component is read from child 0; with
		// zero or several children the method stops before copying anything.
		if(BGRoot.transform.childCount != 1) {
			Debugx.LogError("BG数量不是1");
			return;
		}
		info = BGRoot.transform.GetChild(0).
			GetComponent<SceneInfomation>();
		if (info == null) {
			Debugx.LogError("SceneInfomation == null");
			return;
		}

		// Copies field by field into the existing PointConfig, and fills followTarget_AreaConfig
		// the same way below. cameraInitPosition is not copied.
		FightSceneManager.Instance.PointConfig.ConfigName = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].ConfigName;
		FightSceneManager.Instance.PointConfig.TeammateBornPositionX = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].TeammateBornPositionX;
		FightSceneManager.Instance.PointConfig.EnemyBornPositionX = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].EnemyBornPositionX;
		FightSceneManager.Instance.PointConfig.TeammateBasePosition = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].TeammateBasePosition;
		FightSceneManager.Instance.PointConfig.EnemyBasePosition = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].EnemyBasePosition;
		FightSceneManager.Instance.PointConfig.MainPlayerPosition = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].MainPlayerPosition;
		FightSceneManager.Instance.PointConfig.MoveRangeX_Min = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].MoveRangeX_Min;
		FightSceneManager.Instance.PointConfig.MoveRangeX_Max = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].MoveRangeX_Max;
		FightSceneManager.Instance.PointConfig.FlyRangeY_Max = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].FlyRangeY_Max;
		FightSceneManager.Instance.PointConfig.CharacterBornPositionY = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].CharacterBornPositionY;
		FightSceneManager.Instance.PointConfig.GroundY = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].GroundY;

		cameraMove.followTarget_AreaConfig.speedLerp = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].speedLerp;
		cameraMove.followTarget_AreaConfig.orthogMin = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].orthogMin;
		cameraMove.followTarget_AreaConfig.orthogMax = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].orthogMax;
		cameraMove.followTarget_AreaConfig.limitArea_XminPercent = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].limitArea_XminPercent;
		cameraMove.followTarget_AreaConfig.limitArea_XmaxPercent = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].limitArea_XmaxPercent;
		cameraMove.followTarget_AreaConfig.limitArea_YminPercent = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].limitArea_YminPercent;
		cameraMove.followTarget_AreaConfig.limitArea_YmaxPercent = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].limitArea_YmaxPercent;
		cameraMove.followTarget_AreaConfig.worldArea = info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode].worldArea;		
	}
	public static SceneConfig GetCurrentSceneInfomation() {
		// Returns null until Apply has found the component; the mode index is read at call time,
		// so a later mode change selects another entry from the same array.
		if(info == null) {
			Debugx.LogError("SceneInfomation == null");
			return null;
		}
		return info.SceneConfig[(int)GunBloodGameData.Instance.currentGameMode];
	}
}
