/*
 * A pooled unit on either team. Init runs each time the unit comes into play: it wires child
 * controllers on the first call only, and on every call it resets movements, stats, health, buffs
 * and colliders. Each frame DoUpdate runs attack cooldowns, refreshes the sorting order and lets
 * the AI pick nextMovement. TransitionMovementControl then hands control between movements, giving
 * attacks priority and locking in death. Translate keeps motion within the vertical band for the
 * unit's type, and EdgeDetection clamps it to the stage.
 */
using UnityEngine;
using System.Collections.Generic;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class Monster : Character
{
    /// <summary>
    /// False until the first Init finishes; it decides whether InitOnlyOnce runs or the reused
    /// instance is reset instead.
    /// </summary>
    bool hasInitOnce = false;
    float YDistance_Total;
    float YDistance_Mine;
    float scaleDelta;
    float currentScale;
    float localScale;

    int leftHitCount;
    int rightHitCount;
    /// <summary>
    /// Fixed buffers for RaycastNonAlloc, so at most four hits per side are recorded.
    /// </summary>
    RaycastHit2D[] leftRaycastHit2D = new RaycastHit2D[4];
    RaycastHit2D[] rightRaycastHit2D = new RaycastHit2D[4];

    public float BlastUp_baseY;
    /// <summary>
    /// Stage bounds copied from the point config in Init and used by EdgeDetection.
    /// </summary>
    float edge_leftX;
    float edge_rightX;
    float edge_topY;
    float groundYMax;
    float groundYMin;
    float skyYMax;
    float skyYMin;
    int GroundSortingOrderMax;
    int GroundSortingOrderMin;
    int SkySortingOrderMax;
    int SkySortingOrderMin;
    float calculatedOrder;



    public virtual bool IsDead
    {
        get;
        set;
    }
    public virtual string AIID
    {
        get;
        set;
    }
    public virtual bool IgnoreBase
    {
        get;
        set;
    }
    public virtual Transform Skeleton
    {
        get;
        set;
    }
    public virtual MeshRenderer[] SkeletonMeshRender
    {
        get;
        set;
    }
    public virtual Canvas Canvas
    {
        get;
        set;
    }
    public FollowRotator FollowRotator
    {
        get;
        set;
    }
    public bool JustBorn
    {
        get;
        set;
    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so a disabled, pooled unit ignores
    /// stage restarts.
    /// </summary>
    void OnEnable()
    {
        Singleton<EventCenter>.Instance.AddListener("STAGE_RESTART", OnStageRestart);
    }

    void OnDisable()
    {
        Singleton<EventCenter>.Instance.RemoveListener("STAGE_RESTART", OnStageRestart);
    }

    /// <summary>
    /// Canvas, Skeleton, Collider and Point are found by child name and must exist. Each controller
    /// receives this unit through Init before InitMovement and the AI's Init.
    /// </summary>
    void InitOnlyOnce()
    {
        BlastUpMovement = GetComponent<BlastUpMovement>();
        StandUpMovement = GetComponent<StandUpMovement>();
        Canvas = transform.Find("Canvas").GetComponent<Canvas>();

        Skeleton = transform.Find("Skeleton");
        SkeletonMeshRender = Skeleton.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < SkeletonMeshRender.Length; i++)
        {
            SkeletonMeshRender[i].sortingLayerName = "Character";
        }

        CharacterHurtBox = transform.Find("Collider").GetComponent<CharacterHurtBox>();
        FollowRotator = GetComponentInChildren<FollowRotator>();
        input = GetComponent<BaseInput>();
        ai = GetComponent<BaseAI>();
        if (FollowRotator != null)
            FollowRotator.Init();
        BuffList = new List<Buff>();



        SkeletonController = transform.Find("Skeleton").GetComponent<SkeletonController>();
        SkeletonController.Init(this);
        ColliderController = transform.Find("Collider").GetComponent<ColliderController>();
        ColliderController.Init(this);
        CharacterUIController = transform.Find("Canvas").GetComponent<CharacterUIController>();
        CharacterUIController.Init(this);
        PointController = transform.Find("Point").GetComponent<PointController>();
        PointController.Init(this);

        InitMovement();
        if (ai != null)
            ai.Init(this);
    }



    /// <summary>
    /// JustBorn stays true for 0.1 seconds through Invoke. On the first call, InitOnlyOnce must run
    /// before the controller calls that follow.
    /// </summary>
    public void Init(TeamType teamType, CharacterData characterData)
    {
        TeamType = teamType;
        CharacterData = characterData;
        JustBorn = true;
        IsDead = false;
        Invoke("JustBornEnd", 0.1f);

        if (ai != null)
            ai.Reset();//This is for reseting the boss counting

        if (!hasInitOnce)
        {
            InitOnlyOnce();
        }
        else
        {
            timeScale = 1;
            // A ReturnToPool scheduled earlier is cancelled, so the reused unit is not sent back
            // to the pool by it.
            CancelInvoke("ReturnToPool");
            for (int i = 0; i < movements.Length; i++)
            {
                movements[i].Reset();
            }
        }
        edge_leftX = FightSceneManager.Instance.PointConfig.MoveRangeX_Min;
        edge_rightX = FightSceneManager.Instance.PointConfig.MoveRangeX_Max;
        edge_topY = FightSceneManager.Instance.PointConfig.FlyRangeY_Max;

        GroundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
        GroundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;

        SkySortingOrderMax = CharacterLoader.Instance.SkySortingOrderMax;
        SkySortingOrderMin = CharacterLoader.Instance.SkySortingOrderMin;



        CharacterUIController.EnableHpBar(true);

        for (int i = 0; i < SkeletonController.SkeletonAnimation.Length; i++)
        {
            SkeletonController.SkeletonAnimation[i].CharacterIsPooled = false;
        }

        //team logic
        CharacterHurtBox.Init(this);
        // Opponents go on the Enemy layer and face -1; every other team goes on the Player layer.
        if (teamType == TeamType.Opponent)
        {
            ColliderController.SetAllLayerMask(LayerMask.NameToLayer("Enemy"));
            SwitchDirection(-1);
        }
        else
        {
            ColliderController.SetAllLayerMask(LayerMask.NameToLayer("Player"));
        }
        ColliderController.ColliderEnabled = true;

        // Players compute stats straight from their data. Other teams first copy attack, defence
        // and hp from npcData, and when npcData is null no calculation runs here.
        if(teamType == TeamType.Player)
        {
            CalculateProperty();        // 玩家属性计算时放到初始化阶段了
        }
        //data logic
        else if (characterData.npcData != null)
        {
            CharacterData.attackValue = characterData.npcData.attack;
            CharacterData.defenceValue = characterData.npcData.defence;
            CharacterData.hpValue = characterData.npcData.hp;
            AIID = characterData.npcData.aiId + string.Empty;
            CalculateProperty();
        }

        SkeletonController.SortingLayerName = "Character";
        // A negative skeleton x scale counts as facing 1, and a positive one as -1.
        facingDirection = SkeletonController.transform.localScale.x < 0 ? 1 : -1;
        SetBlood(MaxBlood);
        previousBlood = blood;
        BuffSystem.GetInstance().ForceRemoveAllBuff(this);

        SkeletonController.Reset();
        ColliderController.Reset();
        CharacterUIController.Reset();
        PointController.Reset();

        //for ragdoll
        ColliderController.RagdollSwitch(false);
        activeMovement = null;
        nextMovement = null;
        launchMovement = false;

        // activeMovement and nextMovement are cleared above, so LaunchMovement starts from no
        // movement once MovementRunDelay has passed.
        Invoke("LaunchMovement", MovementRunDelay);
        ChangeSortingOrder();
        hasInitOnce = true;
    }



    protected override void InitMovement()
    {
        base.InitMovement();
    }

    /// <summary>
    /// Only level 0 sets values, copying them from CharacterData; at any other level AttackValue,
    /// DefenceValue and MaxBlood keep their earlier values.
    /// </summary>
    public override void CalculateProperty()
    {
        if (CharacterData.level == 0)
        {
            AttackValue = CharacterData.attackValue;
            DefenceValue = CharacterData.defenceValue;
            MaxBlood = CharacterData.hpValue;
        }
        else
        {
            // NPC attr
        }
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();

        // 攻击冷却
        if (Attacks != null)
            Attacks.RunCD();

        // sorting order
        if (InstanceId % 10 == Time.frameCount % 10)
        {
            if (activeMovement != BlastUpMovement)
            {
                ChangeSortingOrder();
            }
        }

        // The AI decides when its timer fires or, failing that, when it senses something.
        // TransitionMovementControl applies the choice.
        if (ai != null)
        {
            if (ai.UpdateTimer())
                nextMovement = ai.Decide();
            else if (ai.Sense())
                nextMovement = ai.Decide();
        }
    }

    /// <summary>
    /// While dying, nothing else takes control. An enabled Attacks movement that wants to attack
    /// takes over from Ground, Idle or Attacks. Only the first one that wants to attack is
    /// considered, and the cast requires it to be an Attacks_Customized. Next, a movement that
    /// forces control keeps it, unless it is Death, BlastUp, Dizzy or Rolling. Otherwise a
    /// nextMovement that is not an attack takes over through LosingControl and GainingControl.
    /// </summary>
    protected override void TransitionMovementControl()
    {
        // 连击过程运行
        if (activeMovement == DeathMovement)
            return;

        //check attack
        for (int i = 0; i < movements.Length; i++)
        {
            if (movements[i].enabled && movements[i] is Attacks)
            {
                // WantsAttack() 优化
                if ((activeMovement == GroundMovement || activeMovement == IdleMovement || activeMovement == Attacks) && ((Attacks_Customized)movements[i]).WantsAttack())
                {
                    if (activeMovement != RollingMovement && activeMovement != movements[i])
                    {
                        activeMovement.LosingControl();
                        movements[i].GainingControl();
                        activeMovement = movements[i];

                        OnMovementChanged();
                    }
                    break;
                }
            }
        }

        if (activeMovement != null && activeMovement.enabled == true && activeMovement.ForceMaintainControl() && activeMovement != DeathMovement && activeMovement != BlastUpMovement && activeMovement != DizzyMovement && activeMovement != RollingMovement)
            return;
        
        for (int i = 0; i < movements.Length; i++)
        {
            if (nextMovement == movements[i] && !(movements[i] is Attacks))
            {
                if (activeMovement != movements[i])
                {
                    activeMovement.LosingControl();
                    nextMovement.GainingControl();
                    activeMovement = movements[i];

                    OnMovementChanged();
                }
            }
        }

        // Covers a nextMovement that the loop skipped, such as an attack. It is assigned without
        // LosingControl, GainingControl or OnMovementChanged.
        if (nextMovement != null && activeMovement != nextMovement)
        {
            activeMovement = nextMovement;
        }
    }

    // 清单
    //1. 底面
    //2. 角色不超出左右边界
    //3. 角色不超出上方边界
    public override void Translate(float x, float y)
    {
        if (activeMovement != BlastUpMovement)
        {
            // Past the top of the band while moving up, or below its bottom while moving down, the
            // whole length of the step becomes horizontal along facingDirection. For example, x 3
            // and y 4 with facing -1 become x -5 and y 0. Moves back toward the band are left as
            // they are, and BlastUp skips these limits.
            switch (CharacterData.selfType)
            {
                case CharacterType.Ground:
                {
                    // ground character
                    // 角色不会超出上边界的
                    if (transform.position.y > CharacterLoader.Instance.groundYRange.y)
                    {
                        if (y > 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                    // 角色不会超出下边界
                    else if (transform.position.y < CharacterLoader.Instance.groundYRange.x)
                    {
                        if(y < 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                }
                break;
                case CharacterType.Sky:
                {
                    if (transform.position.y > CharacterLoader.Instance.skyYRange.y)
                    {
                        if (y > 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                    else if (transform.position.y < CharacterLoader.Instance.skyYRange.x)
                    {
                        if(y < 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                }
                break;
                case CharacterType.Ceiling:
                {
                    if (transform.position.y > CharacterLoader.Instance.ceilingYRange.y)
                    {
                        if (y > 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                    else if (transform.position.y < CharacterLoader.Instance.ceilingYRange.x)
                    {
                        if(y < 0)
                        {
                            x = Mathf.Sqrt(x * x + y * y) * facingDirection;
                            y = 0;
                        }
                    }
                }
                break;
            }
        }

        // The step is scaled by timeScale in world space, and CurrentVelocity records the scaled
        // step before EdgeDetection clamps the position.
        transform.Translate(x * timeScale, y * timeScale, 0, Space.World);
        CurrentVelocity = new Vector2(x * timeScale, y * timeScale);
        EdgeDetection();
    }


    /// <summary>
    /// Casts 0.5-unit rays to the left and right from half a unit above the pivot and logs when
    /// another character is in the way; it moves nothing.
    /// </summary>
    public void ApplyMySideCollisions()
    {
        leftHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.left, leftRaycastHit2D, 0.5f);
        rightHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, rightRaycastHit2D, 0.5f);
        for (int i = 0; i < leftHitCount; i++)
        {
            if (leftRaycastHit2D[i].GetCharacter() != null && leftRaycastHit2D[i].GetCharacter() != this) { Debugx.Log("发现左侧有人挡着"); }
        }
        for (int i = 0; i < rightHitCount; i++)
        {
            if (rightRaycastHit2D[i].GetCharacter() != null && rightRaycastHit2D[i].GetCharacter() != this) { Debugx.Log("发现右侧有人挡着"); }
        }
        leftHitCount = 0;
        rightHitCount = 0;
    }

    public override void SwitchDirection(int direction)
    {
        base.SwitchDirection(direction);

        // Flips only on a real change. Point and Collider copy the skeleton's scale, so their
        // boxes mirror with it.
        if (FacingDirection != direction)
        {
            FacingDirection = direction;
            Skeleton.localScale = new Vector3(Skeleton.localScale.x * -1, Skeleton.localScale.y, 1);
            PointController.transform.localScale = Skeleton.localScale;
            ColliderController.transform.localScale = Skeleton.localScale;

            OnSwitchDirection();
        }
    }

    /// <summary>
    /// Opponents look toward PlayerBase and all others toward EnemyBase, facing -1 when that base
    /// is to the left.
    /// </summary>
    public void FaceOpponentBase()
    {
        // 看向对方基地
        if (TeamType == TeamType.Opponent)
        {
            if (transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
            {
                SwitchDirection(-1);
            }
            else
            {
                SwitchDirection(1);
            }
        }
        else
        {
            if (transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
            {
                SwitchDirection(-1);
            }
            else
            {
                SwitchDirection(1);
            }
        }
    }

    /// <summary>
    /// Scale is 1 at the bottom of the band and falls linearly with height, by scaleDelta over
    /// YDistance_Total. Sky units measure from skyYRange.x instead of groundYRange.x, and x keeps
    /// the facing sign.
    /// </summary>
    void ChangeScale()
    {
        if (
            CharacterData.selfType == CharacterType.Ground
            || CharacterData.selfType == CharacterType.Ceiling
            || CharacterData.selfType == CharacterType.Sky
            )
        {
            YDistance_Mine = transform.position.y - CharacterLoader.Instance.groundYRange.x;
        }

        if (CharacterData.selfType == CharacterType.Sky)
        {
            YDistance_Mine = transform.position.y - CharacterLoader.Instance.skyYRange.x;
        }

        currentScale = 1f - YDistance_Mine * scaleDelta / YDistance_Total;
        if (FacingDirection == -1)
        {
            Skeleton.localScale = new Vector3(-currentScale, currentScale, currentScale);
        }
        if (FacingDirection == 1)
        {
            Skeleton.localScale = new Vector3(currentScale, currentScale, currentScale);
        }

        localScale = Skeleton.localScale.y;


    }

    void ChangeSortingOrder()
    {
        // A higher y gives a lower order, so units lower on screen draw in front. Y is cut to
        // tenths first: y 2.5 and y 2.57 both give -25 and then -2500.
        SkeletonController.SortingOrder = (int)((int)(-transform.position.y * 10) * 1f / 10f * 1000f);
    }

    public void StartBlastUp()
    {
        // Records the launch height and marks the unit airborne. FinishBlastUp later sets Idle
        // directly, without LosingControl or GainingControl.
        grounded = false;
        BlastUp_baseY = transform.position.y;
    }

    public void FinishBlastUp()
    {
        activeMovement = IdleMovement;
    }

    public void EdgeDetection()
    {
        // Left
        if (transform.position.x < edge_leftX)
        {
            transform.position = new Vector3(edge_leftX, transform.position.y, 0);
        }
        // Right
        if (transform.position.x > edge_rightX)
        {
            transform.position = new Vector3(edge_rightX, transform.position.y, 0);
        }
        // Top
        if (transform.position.y > edge_topY)
        {
            transform.position = new Vector3(transform.position.x, edge_topY, 0);
        }
    }

    /// <summary>
    /// After the base kill logic, IsDead is set and CHARACTER_DEAD is posted with the team. In
    /// Endless mode the death of an opponent increments a counter on GunBloodGameData.
    /// </summary>
    public override void Kill(DamageInfo info)
    { 
        base.Kill(info);
        IsDead = true;

        Singleton<EventCenter>.Instance.PostNotification("CHARACTER_DEAD", this, new DeathEventArgs(this, TeamType));
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless && TeamType == TeamType.Opponent)
        {
            GunBloodGameData.Instance.EndlessTotalFuck++;
        }
    }

    // just born
    void JustBornEnd()
    {
        JustBorn = false;
    }

    /// <summary>
    /// A stage restart sends the unit straight back to the pool.
    /// </summary>
    void OnStageRestart(object sender, System.EventArgs e)
    {
        ReturnToPool();
    }
}
