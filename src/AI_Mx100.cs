/*
 * Runs one monster's AI as a sense-then-decide loop against the main player. Init caches the
 * monster, its attack set and both aim points, so it must run before Sense or Decide. Sense
 * decides whether a new decision is wanted, and Decide calls FindTarget before choosing an attack,
 * idle or a walk toward the player. After an attack is chosen, justStopRun and stupidWaitInvoked
 * pause further decisions for a random time that Sense schedules and WaitStupidTimeOver ends.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;

public class AI_Mx100 : BaseAI
{

	public Monster monster;
	private Player player;//Player的类

	[SerializeField]
	[Header ("决策结果")]
	private Movement decideResult = null;//决策结果
	//机器人的行动后的等待时间 取 min 到 max 间的一个随机数
	public float StupidTimeMin;
	public float StupidTimeMax;
    /// <summary>
    /// True means no pause timer is waiting to be scheduled. Decide sets it to false after choosing
    /// an attack, and the next Sense call schedules the timer and sets it back to true.
    /// </summary>
    [SerializeField]
    private bool stupidWaitInvoked;
	Dictionary<string, AttackData> attackDataDictionary;
	//AI机器人的攻击动作
	Attacks_Customized attacks_Mx100;
	GameObject skeleton;

	//自己的目标点
	Transform aimPoint;
	Transform mainPlayerAimPoint;
	/// <summary>
	/// Set by Decide when any non-null attack in AttackList has CurrentCD at or below zero.
	/// </summary>
	bool hasCDoverAttack = false;

	Transform mainPlayerTransform;
	float ran;//技能概率随机因子

	bool warning;
	public override string DamagePart {
		get {
			return base.DamagePart;
		}
		set {
			base.DamagePart = value;
		}
	}

	/// <summary>
	/// 是否处于警戒状态
	/// </summary>
	public bool IsWarning {
		get {
			return warning;
		}
	}

	/// <summary>
	/// Sets stupidWaitInvoked to true, clears justStopRun and cancels any pending
	/// WaitStupidTimeOver, so a reset monster is not left in a pause. Init and Reset both set
	/// enabled back to true, which undoes the disabling done in Killed.
	/// </summary>
	public override void Reset ()
	{
		base.Reset ();
        stupidWaitInvoked = true;
        justStopRun = false;
        this.enabled = true;
        CancelInvoke("WaitStupidTimeOver");
    }
	public override void Init (Character monster)
	{
		base.Init (monster);
		this.enabled = true;
		this.monster = (Monster)monster;
		mainPlayerAimPoint = GunBloodGameData.Instance.MainPlayer.PointController.GetPoint ("AimPoint");
		attackDataDictionary = GameData.Instance.attackDataDictionary;
		skeleton = transform.Find ("Skeleton").gameObject;
		player = GunBloodGameData.Instance.MainPlayer;
		aimPoint = monster.PointController.GetPoint ("AimPoint");
		attacks_Mx100 = this.monster.Attacks;
        stupidWaitInvoked = true;
        mainPlayerTransform = GunBloodGameData.Instance.MainPlayer.transform;
    }
    /// <summary>
    /// While true, Sense returns false, so no new decision is made until WaitStupidTimeOver clears
    /// it.
    /// </summary>
    bool justStopRun;
    private void WaitStupidTimeOver() {
        justStopRun=false;
    }
    public override bool Sense()
	{
        if (monster.JustBorn)
        {
            return false;
        }
        if (!stupidWaitInvoked) {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", Random.Range(StupidTimeMin,StupidTimeMax));
        }
        
        if (justStopRun) {
            return false;
        }
        
        // New decisions are made only while the monster is walking or idle. In any other movement,
        // such as an attack, Sense returns false.
        if (character.CurrentMovement == monster.GroundMovement|| character.CurrentMovement == monster.IdleMovement) {
            if (Mathf.Abs(monster.transform.position.x - GunBloodGameData.Instance.MainPlayer.transform.position.x) > 10)
            {
                // Beyond 10 units of horizontal distance, the monster re-decides on only one frame
                // in ten. For example, InstanceId 23 and frameCount 133 both give 3, so that frame
                // returns true.
                if (
                    monster.InstanceId % 10 ==
                    Time.frameCount % 10
                    )
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        return false;
	}

	public override bool UpdateTimer ()
	{
		return base.UpdateTimer ();
	}

	public override Movement Decide ()
	{
		if (GameOver) {
			decideResult = monster.IdleMovement;
			return decideResult;
		}
        FindTarget();

		// An attack is considered only when FindTarget found the player within some attack's range
		// and no attack is already running. If none is off cooldown, the monster idles.
		if (mainPlayerInAttackRange && !monster.Attacks.IsAttacking  ) {
		    hasCDoverAttack = false;
			//判断是否有冷却好的技能
			for (int i = 0; i < monster.Attacks.AttackList.Count; i++)
			{
			    if (monster.Attacks.AttackList[i] != null && monster.Attacks.AttackList[i].CurrentCD <= 0) {
		            hasCDoverAttack=true;
			    }
			}

			if ( hasCDoverAttack )
			{
			    //计算出技能概率随机因子
			    ran = Random.Range(0.0f, 1.0f);
				// The probabilities are read as consecutive bands of ran. With Probability1 0.3
				// and Probability2 0.4, ran 0.2 picks attack 0, and ran 0.5 gives 0.5 - 0.3 = 0.2
				// < 0.4, so it picks attack 1. Ran 0.8 gives 0.5, which falls through to the third
				// branch.
				if ( ran < monster.CharacterData.monsterData.Probability1) {
			        //prepare第一个攻击
			        monster.Attacks.PrepareAttackData( GunBloodGameData.Instance.MainPlayer, 0 );
			    } else if ( ran - monster.CharacterData.monsterData.Probability1 < monster.CharacterData.monsterData.Probability2 ) {
			        //prepare第二个攻击
			        monster.Attacks.PrepareAttackData( GunBloodGameData.Instance.MainPlayer, 1 );
			    } else if ( GunBloodGameData.Instance.MainPlayer.StruggleMovement.StruggleMonster == null ) {
			        //prepare第三个攻击
			        if ( GunBloodGameData.Instance.MainPlayer.CurrentMovement != GunBloodGameData.Instance.MainPlayer.RollingMovement )
			        {
			            monster.Attacks.PrepareAttackData( GunBloodGameData.Instance.MainPlayer, 2 ); //准备某一个技能攻击
			        }
			    } else {
			        decideResult = monster.IdleMovement;
			        return decideResult;
			    }
                // Starts the post-attack pause: Sense now returns false until the scheduled timer
                // clears justStopRun.
                justStopRun=true;
				stupidWaitInvoked = false;
				decideResult = monster.Attacks;
				return decideResult;
			}
		    decideResult = monster.IdleMovement;
		    return decideResult;
		}

		

#region 目标死亡  走位到玩家的左边

		// Endless mode forces chasing even when FindTarget found the player outside
		// warningDistance.
		if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless) {
			warning = true;
		}
		
		if (warning) {
			// The direction aims at the player's FrontPoint on x and at the player's height on y,
			// normalized. A gap of (3, 4) gives (0.6, 0.8).
			character.Input.Axis = new Vector2 (player.PointController.GetPoint ("FrontPoint").position.x - character.PointController.GetPoint ("FrontPoint").position.x,
				GunBloodGameData.Instance.MainPlayer.height - character.transform.position.y
			).normalized;

			decideResult = monster.GroundMovement;
			return decideResult;
		}
		
		
		//机器人没有目标   暂不设置站位特点  在玩家的右边

		if (MainPlayerInMyRight ()) {
			// The direction is purely horizontal, toward the player. When both aim points share
			// the same x, it moves left.
			character.Input.Axis = Vector2.right;
		} else {
			character.Input.Axis = Vector2.left;
		}
		decideResult = monster.GroundMovement;

		return decideResult;

		#endregion
	}

	public override void Damaged (DamageInfo info)
	{
		base.Damaged (info);
	}

	public override void Killed (DamageInfo info)
	{
		base.Killed (info);

		this.enabled = false;
        //修改   暂时先停止该ai 不要影响之后的操作
    }

    private void DetectPlayer()
    {
        // Beyond 13 units on x, this hides the collider, the skeleton and the UI. The UI's active
        // state acts as the flag, so the hiding and showing each run once per crossing of that
        // distance.
        if (Mathf.Abs(GunBloodGameData.Instance.MainPlayer.transform.position.x - character.transform.position.x) > 13)
        {
            //先隐藏
            if (character.CharacterUIController.gameObject.activeSelf == true)
            {
                character.ColliderController.ColliderEnabled = false;
                if (character.AnimationBridge.AnimationType == AnimationType.SkeletonAnimation_Spine)
                {
                    // Spine characters hide the whole SkeletonController object. Other animation
                    // types hide only its first child.
                    character.SkeletonController.gameObject.SetActive(false);
                }
                else {
                    character.SkeletonController.transform.GetChild(0).gameObject.SetActive(false);
                }
                character.CharacterUIController.gameObject.SetActive(false);
            }

        }
        else
        {
            //后显示
            if (character.CharacterUIController.gameObject.activeSelf == false)
            {
                character.ColliderController.ColliderEnabled = true;

                if (character.AnimationBridge.AnimationType == AnimationType.SkeletonAnimation_Spine)
                {
                    character.SkeletonController.gameObject.SetActive(true);
                }
                else {
                    character.SkeletonController.transform.GetChild(0).gameObject.SetActive(true);
                }
                character.CharacterUIController.gameObject.SetActive(true);
                if (character.TeamType == TeamType.Player)
                {
                    // The string "-1" marks that no entry sound is set. Player-team characters
                    // read it from their own monsterData, and others look it up in
                    // monsterDataDictionary by npcData.characterId.
                    if (!character.CharacterData.monsterData.comein.Equals("-1"))
                    {
                        AudioManager.Instance.PlayTone(character.CharacterData.monsterData.comein);
                    }
                }
                else {
                    if (!GameData.Instance.monsterDataDictionary[character.CharacterData.npcData.characterId].comein.Equals("-1"))
                    {
                        AudioManager.Instance.PlayTone(GameData.Instance.monsterDataDictionary[character.CharacterData.npcData.characterId].comein);
                    }
                }
            }

        }
    }
    private void FindTarget()
    {
        // Both flags are cleared first, so a missing MainPlayer or a player out of warning range
        // leaves the monster neither warned nor in range.
        warning = false;
        mainPlayerInAttackRange = false;
        //由于将动物设置为UI控制，如果MainPlayer被回收则直接返回
        if (GunBloodGameData.Instance.MainPlayer == null) {
            return;
        }

        // A warningDistance of zero or less skips the distance check, so the monster is always
        // warned.
        if (monster.CharacterData.monsterData.warningDistance > 0)
        {
            if ((aimPoint.position - mainPlayerAimPoint.position).magnitude > monster.CharacterData.monsterData.warningDistance)
            {
                return;
            }
        }
        warning = true;
        // The string "-1" marks an unused attack slot. The attackDistance entries 0, 1 and 2 pair
        // with attackId1, attackId2 and specialAttackId. For example, with a distance of 4,
        // attackDistance[0] of 3 and attackDistance[1] of 5, the second slot puts the player in
        // range.
        if (!monster.CharacterData.monsterData.attackId1.Equals("-1"))
        {
            if ((aimPoint.position - mainPlayerAimPoint.position).magnitude < monster.CharacterData.monsterData.attackDistance[0])
            {
                mainPlayerInAttackRange = true;
            }
        }
        if (!monster.CharacterData.monsterData.attackId2.Equals("-1"))
        {
            if ((aimPoint.position - mainPlayerAimPoint.position).magnitude < monster.CharacterData.monsterData.attackDistance[1])
            {
                mainPlayerInAttackRange = true;
            }
        }
        if (!monster.CharacterData.monsterData.specialAttackId.Equals("-1"))
        {
            if ((aimPoint.position - mainPlayerAimPoint.position).magnitude < monster.CharacterData.monsterData.attackDistance[2])
            {
                mainPlayerInAttackRange = true;
            }
        }
    }
    private bool MainPlayerInMyRight() {
        if (mainPlayerAimPoint.position.x > aimPoint.position.x) {
            return true;
        }
        return false;
    }
    bool mainPlayerInAttackRange;
   

}
