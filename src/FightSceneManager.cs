/*
 * Sets up and runs a fight stage. PointConfig holds inspector-set positions and ranges, and
 * FightSceneManager is a scene singleton. Start either calls Init at once in FightScene or boots
 * the framework and waits for its load callback. Init registers the death listener, builds the
 * background and main player, pushes the fight view, starts opponent spawning and raises
 * StageEnter. Reset switches to another stage in place, placing the player by door or at x 0.
 * OnCharacterDead keeps the team lists, posts GAME_FAIL once and, in MainMission, posts GAME_WIN
 * and updates profile progress when no opponents remain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Serializable so Unity shows these values as nested fields under FightSceneManager.PointConfig.
/// The headers are inspector labels only.
/// </summary>
[Serializable]
public class PointConfig
{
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

    [Header("击飞范围 Y最大值")]
    public float FlyRangeY_Max;

    [Header("角色出生Y值起始偏移量")]
    public float CharacterBornPositionY;

    [Header("地面高度")]
    public float GroundY;
}

public class FightSceneManager : MonoBehaviour
{
    /// <summary>
    /// 游戏关卡管理器，负责游戏开始，主角，背景初始化，
    /// </summary>
    public static FightSceneManager Instance;

    /// <summary>
    /// 显示调试log
    /// </summary>
    public bool ShowDebugLog;

    /// <summary>
    /// 场景配置
    /// </summary>
    public PointConfig PointConfig;

    /// <summary>
    /// 玩家基地
    /// </summary>
    public Character PlayerBase;

    /// <summary>
    /// 敌方基地
    /// </summary>
    public Character EnemyBase;

    /// <summary>
    /// Raised through OnStageEnter at the end of both Init and Reset, so subscribers run at the
    /// start of every stage, door transitions included.
    /// </summary>
    public event EventHandler<EventArgs> StageEnter;

    /// <summary>
    /// 游戏结束判断bool属性
    /// </summary>
    public bool GameEnd { get; set; }

    /// <summary>
    /// Fetched from this GameObject in Init. Reset stores the outgoing stage under its id before
    /// switching.
    /// </summary>
    private StageSaveHeap stageSaveHeap;

    private Dictionary<string, WeaponData> weaponDataDictionary;
    private Profile profile;
    /// <summary>
    /// 当前背景
    /// </summary>
    public Transform CurrentBG;
    private Transform BGRoot;
    public TreasureManager TreasureManager;
    public DoorManager DoorManager;
    /// <summary>
    /// Counts every CHARACTER_DEAD event, allies and the player included. Every 100th death forces
    /// a GC.Collect.
    /// </summary>
    int killCount = 0;
    private CameraMove cameraMove;
    /// <summary>
    /// Scratch values for clamping the camera in Reset.
    /// </summary>
    private float x;
    private Rect rect;


    private void Awake()
    {
        // Assigned in Awake so other components can find the manager in their own Start, before
        // Init has run.
        Instance = this;
        ResourceManager.Instance.ClearPool();
    }

    void Start()
    {
        // Any other scene name, FightScene_Test included, creates the framework from the
        // "Prefab/Framework" resource. Init then runs from its load callback.
        if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene"))
        {
            BaseManager manager = ZendaRaFramework.Create("Prefab/Framework");
            manager.loadEvent = LoadEventSuccess;
        }
        else
        {
            Init();
        }
    }

    private void LoadEventSuccess(LoadEvenetType obj)
    {
        // Only SUCCESS runs Init. Any other result leaves the stage uninitialized.
        if (obj == LoadEvenetType.SUCCESS)
        {
            this.Init();
        }else if (obj == LoadEvenetType.NETWORK_TIMEOUT)
        {

        }
    }

    private void OnEnable()
    {
        
    }


    private void OnDisable()
    {
        
    }

    private void OnDestroy()
    {
		// Wrapped so an exception from audio or the event center cannot skip the interstitial
		// request and the clearing of Instance below.
		try{
	        AudioManager.Instance.StopMusic();
	        Singleton<EventCenter>.Instance.RemoveListener("CHARACTER_DEAD", this.OnCharacterDead);
		}catch(System.Exception e){
			Debugx.Log (e.Message);
		}
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        Instance = null;
    }

    private void Init()
    {
        // Without GameData nothing is set up: no listener, background or player.
        if (GameData.Instance == null)
        {
            Debugx.LogError("GameData.Instance == null");
            return;
        }
            

        GC.Collect();

        // Removed again in OnDestroy. Init runs once per scene instance, so there is one
        // subscription.
        Singleton<EventCenter>.Instance.AddListener("CHARACTER_DEAD", this.OnCharacterDead);
		try{
        	AudioManager.Instance.PlayMusic("fightbg");
		}catch(System.Exception e){
			Debugx.Log (e.Message);
		}
        
        weaponDataDictionary = GameData.Instance.weaponDataDictionary;
        // Key "0" must exist, or the dictionary indexer throws KeyNotFoundException.
        profile = GameData.Instance.profileDictionary["0"];    
        // Requires a GameObject tagged BGRoot. FindWithTag returns null otherwise, and .transform
        // throws.
        BGRoot = GameObject.FindWithTag("BGRoot").transform;
        stageSaveHeap = GetComponent<StageSaveHeap>();
        CharacterLoader characterLoader = GetComponent<CharacterLoader>();
        
		// MainMission initializes the loader with the current stage id, and initializes the door
		// and treasure managers only if they are attached. Endless uses "-1" instead. Any other
		// mode leaves the loader uninitialized.
		if (GunBloodGameData.Instance.currentGameMode == GameMode.MainMission) {
			characterLoader.Init (GunBloodGameData.Instance.currentStageId);
			
			DoorManager = GetComponent<DoorManager> ();
			if (DoorManager != null) {
				DoorManager.Init ();
			}
			
			TreasureManager = GetComponent<TreasureManager> ();
			if (TreasureManager != null) {
				TreasureManager.Init ();
			}
		}
        //生成背景
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless) {
			characterLoader.Init ("-1");
			GunBloodGameData.Instance.EndlessTotalFuck = 0;
		}

        // The stage's map string is parsed as an index into BGPrefab; for example, map "2"
        // instantiates BGPrefab[2] under BGRoot. A non-numeric or out-of-range map throws.
        CurrentBG = Instantiate(GunBloodGameData.Instance.BGPrefab[int.Parse(GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].map)], BGRoot).transform;

        SceneInfomation.Apply();

        //实例化Player并注册
        GunBloodGameData.Instance.MainPlayer = (Player)characterLoader.GeneratePlayer(PointConfig.MainPlayerPosition);
        Singleton<EventCenter>.Instance.PostNotification("GENERATE_MAINPLAYER", this, EventArgs.Empty);

        //UI初始化
        Singleton<UIManager>.Instance.Init();


        // In the test scene, FightTestContext is pushed first and a failing FightView push is only
        // logged. Elsewhere such an exception ends Init early.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("FightScene_Test"))
        {
            Singleton<ContextManager>.Instance.Push(new FightTestContext());
            try
            {
                Singleton<ContextManager>.Instance.Push(new FightViewContext());
            }

            catch (Exception e)
            {
                Debugx.LogError("FightView made a mistake:  " + e.Message);
            }
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new FightViewContext());
        }
        StartCoroutine(characterLoader.CallOpponent());

        Singleton<EventCenter>.Instance.PostNotification("RESOURCES_LOAD_OVER", this, EventArgs.Empty);
        OnStageEnter();

        cameraMove = Camera.main.GetComponent<CameraMove>();
        // Reset reads cameraMove's area config without a check, so it needs the CameraMove found
        // here.
        if (cameraMove != null)
            cameraMove.SetCameraMode(CameraMode.FollowTarget_Area, GunBloodGameData.Instance.MainPlayer.transform);
        GameEnd = false;
    }


    /// <summary>
    /// Needs a finished MainMission Init: stageSaveHeap, cameraMove, DoorManager and
    /// TreasureManager are all used without checks.
    /// </summary>
    public void Reset(string newStageId)
    {
        // Saved before currentStageId is overwritten, so the state is stored under the old id.
        stageSaveHeap.SaveInHeap(GunBloodGameData.Instance.currentStageId);

        //记录并清理
        string oldStageId = GunBloodGameData.Instance.currentStageId;
        GunBloodGameData.Instance.currentStageId = newStageId;
        // Sets the player's next movement to idle so it does not carry its current motion into the
        // new stage.
        GunBloodGameData.Instance.MainPlayer.NextMovement = GunBloodGameData.Instance.MainPlayer.IdleMovement;
        Singleton<EventCenter>.Instance.PostNotification("STAGE_RESTART", this, EventArgs.Empty);
        for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
        {
            CharacterLoader.Instance.OpponentTeamList[i].ReturnToPool();
        }
        // Clearing the pending positions keeps the old stage's remaining spawns from appearing.
        CharacterLoader.Instance.characterPositionList.Clear();
        // DestroyImmediate removes the old background before the new one is added under BGRoot in
        // the same frame.
        GameObject.DestroyImmediate(CurrentBG.gameObject);

        //换背景
        CurrentBG = Instantiate(GunBloodGameData.Instance.BGPrefab[int.Parse(GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].map)], BGRoot).transform;
        GC.Collect();
        CharacterLoader.Instance.StopAllCoroutines();
        CharacterLoader.Instance.Reset(GunBloodGameData.Instance.currentStageId);

		this.DoorManager.Reset ();
		TreasureManager.Reset ();

        SceneInfomation.Apply();

        rect = cameraMove.followTarget_AreaConfig.worldArea;

        //由位置决定场景重置后的Player位置
        if (oldStageId.Length > 4 || newStageId.Length > 4)//通过门进入关卡
        {
            if (GameData.Instance.stageDataDictionary[newStageId].branchId1 == oldStageId)
            {
                GunBloodGameData.Instance.MainPlayer.transform.position = new Vector3(GameData.Instance.stageDataDictionary[newStageId].door1.x, PointConfig.MainPlayerPosition.y, 0);
                x = Mathf.Clamp(GameData.Instance.stageDataDictionary[newStageId].door1.x, rect.x, rect.x + rect.width);
                cameraMove.MoveCameraToPosition2D(new Vector2(x, 0));
            }


            if (GameData.Instance.stageDataDictionary[newStageId].branchId2 == oldStageId)
            {
                GunBloodGameData.Instance.MainPlayer.transform.position = new Vector3(GameData.Instance.stageDataDictionary[newStageId].door2.x, PointConfig.MainPlayerPosition.y, 0);
                x = Mathf.Clamp(GameData.Instance.stageDataDictionary[newStageId].door2.x, rect.x, rect.x + rect.width);
                cameraMove.MoveCameraToPosition2D(new Vector2(x, 0));
            }
            if (GameData.Instance.stageDataDictionary[newStageId].branchId3 == oldStageId)
            {

                GunBloodGameData.Instance.MainPlayer.transform.position = new Vector3(GameData.Instance.stageDataDictionary[newStageId].door3.x, PointConfig.MainPlayerPosition.y, 0);
                x = Mathf.Clamp(GameData.Instance.stageDataDictionary[newStageId].door3.x, rect.x, rect.x + rect.width);
                cameraMove.MoveCameraToPosition2D(new Vector2(x, 0));
            }
            if (GameData.Instance.stageDataDictionary[newStageId].branchId4 == oldStageId)
            {
                GunBloodGameData.Instance.MainPlayer.transform.position = new Vector3(GameData.Instance.stageDataDictionary[newStageId].door4.x, PointConfig.MainPlayerPosition.y, 0);
                x = Mathf.Clamp(GameData.Instance.stageDataDictionary[newStageId].door4.x, rect.x, rect.x + rect.width);
                cameraMove.MoveCameraToPosition2D(new Vector2(x, 0));
            }
        }
        else//正常通关进入
        {
            // The player goes to x 0, and the camera to 0 clamped into the area; with rect.x 5 the
            // camera x is 5.
            GunBloodGameData.Instance.MainPlayer.transform.position = new Vector3(0, PointConfig.MainPlayerPosition.y, 0);
            x = Mathf.Clamp(0, rect.x, rect.x + rect.width);
            cameraMove.MoveCameraToPosition2D(new Vector2(x, 0));
            // Raises progress to the newly entered stage only if it has a next stage and its
            // number is strictly greater than the saved progress. Stages 1097 to 1099 are
            // excluded.
            if (!GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].nextStageId.Equals("-1"))
            {
                if (int.Parse(GunBloodGameData.Instance.currentStageId) > int.Parse(GameData.Instance.profileDictionary["0"].MainMissionProgress))
                {
                    if (!GunBloodGameData.Instance.currentStageId.Equals("1097") && !GunBloodGameData.Instance.currentStageId.Equals("1098") && !GunBloodGameData.Instance.currentStageId.Equals("1099"))
                    {
                        GameData.Instance.profileDictionary["0"].MainMissionProgress = GunBloodGameData.Instance.currentStageId;
                    }
                }
            }

            // Entering "3020" sets progress to "3020" regardless of the checks above.
            if (newStageId.Equals("3020"))
            {
                GameData.Instance.profileDictionary["0"].MainMissionProgress = "3020";

            }

        }

        GunBloodGameData.Instance.MainPlayer.ShootController.ResetAimDirection(1);

        //注册Player
        Singleton<EventCenter>.Instance.PostNotification("GENERATE_MAINPLAYER", this, EventArgs.Empty);
        StartCoroutine(CharacterLoader.Instance.CallOpponent());
        StageTrigger.DestroyAllTrigger();
        OnStageEnter();
        // Static registries of damage boxes and projectiles are cleared along with all triggers,
        // so the old stage leaves none behind.
        DamageBox_Warrior.Clear();
        Projectile_Evo.Clear();
        GameEnd = false;
    }

    private void SwitchDirectionToRight()
    {
        GunBloodGameData.Instance.MainPlayer.SwitchDirection(1);
    }

    /// <summary>
    /// sender must be a Character and e a DeathEventArgs, or the casts throw InvalidCastException.
    /// </summary>
    private void OnCharacterDead(object sender, EventArgs e)
    {
        Character character = (Character)sender;
        if (character is Player)
        {
            // GameEnd makes sure GAME_FAIL is posted only once per stage, even if another player
            // death arrives. The player is still removed from its team list below.
            if(!GameEnd)
            {
                Singleton<EventCenter>.Instance.PostNotification("GAME_FAIL", character, EventArgs.Empty);
                CharacterLoader.Instance.StopAllCoroutines();
            }
            GameEnd = true;
        }


        if (((DeathEventArgs)e).TeamType == TeamType.Opponent)
        {
            CharacterLoader.Instance.OpponentTeamList.Remove(character);
        }
        else if (((DeathEventArgs)e).TeamType == TeamType.Player)
        {
            CharacterLoader.Instance.PlayerTeamList.Remove(character);
        }
        if (GunBloodGameData.Instance.currentGameMode == GameMode.MainMission)
        {
            // The stage counts as won only when no spawn positions are pending and no opponents
            // remain. It is then marked Clear and progress is saved.
            if (CharacterLoader.Instance.characterPositionList.Count + CharacterLoader.Instance.OpponentTeamList.Count == 0)
            {
                GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].Clear = true;
                SaveMainMissionProgress();
                // For 1020 and 2020 this overrides the value SaveMainMissionProgress just wrote,
                // setting "2001" or "3001". All three stages return home 3.1 seconds later.
                if (GunBloodGameData.Instance.currentStageId.Equals("1020"))
                {
                    GameData.Instance.profileDictionary["0"].MainMissionProgress = "2001";
                    Invoke("BackToHome", 3.1f);
                }
                if (GunBloodGameData.Instance.currentStageId.Equals("2020"))
                {
                    GameData.Instance.profileDictionary["0"].MainMissionProgress = "3001";
                    Invoke("BackToHome", 3.1f);
                }
                if (GunBloodGameData.Instance.currentStageId.Equals("3020"))
                {

                    Invoke("BackToHome", 3.1f);
                }
                    
                // Posted with the last character to die as sender.
                Singleton<EventCenter>.Instance.PostNotification("GAME_WIN", character, EventArgs.Empty);
            }
        }

        killCount++;
        if(killCount % 100 == 0)
        {
            System.GC.Collect();
            Debugx.Log("System.GC执行");
        }
    }
    /// <summary>
    /// Uses &gt;= so that clearing the stage equal to saved progress rewrites the same value. With
    /// progress "1005": clearing 1005 keeps "1005", clearing 1006 gives "1006", and clearing 1004
    /// changes nothing. A stage whose nextStageId is "-1" never updates progress.
    /// </summary>
    private void SaveMainMissionProgress()
    {
        if (!GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].nextStageId.Equals("-1"))
        {
            if (int.Parse(GunBloodGameData.Instance.currentStageId) >= int.Parse(GameData.Instance.profileDictionary["0"].MainMissionProgress))
            {
                if (!GunBloodGameData.Instance.currentStageId.Equals("1097") && !GunBloodGameData.Instance.currentStageId.Equals("1098") && !GunBloodGameData.Instance.currentStageId.Equals("1099"))
                {
                    GameData.Instance.profileDictionary["0"].MainMissionProgress = GunBloodGameData.Instance.currentStageId;
                }
            }
        }
    }

    /// <summary>
    /// Called only through Invoke by name, so renaming it silently stops the delayed return home.
    /// </summary>
    void BackToHome()
    {
        Singleton<ZendaRa.SMSceneManager>.Instance.LoadScreen("HomeScene");
    }

    public void OnStageEnter()
    {
        // The null check covers an event with no subscribers.
        if (StageEnter != null)
            StageEnter.Invoke(this, EventArgs.Empty);
    }
}
