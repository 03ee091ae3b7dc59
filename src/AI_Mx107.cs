/*
 * Monster AI that decides, whenever it senses it is idle, whether to attack the main player.
 * Decide calls FindTarget to refresh the warning and in-range flags from the distance between the
 * two aim points. When some attack has its cooldown at zero or below, it rolls a random number
 * against the monster data probabilities, prepares attack 0, 1 or 2, and returns the attack
 * movement. After an attack is chosen, justStopRun blocks Sense until WaitStupidTimeOver clears it
 * after a random pause. Init must run before Sense or Decide, because it sets the monster and both
 * aim points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AI_Mx107 : BaseAI
{
    /// <summary>
    /// Holds the same character the base class receives, cast to Monster in Init.
    /// </summary>
    public Monster monster;
    /// <summary>
    /// Holds the last value returned by Decide; it is serialized so it shows in the inspector.
    /// </summary>
    [SerializeField, Header("决策结果")]
    private Movement decideResult;

    /// <summary>
    /// StupidTimeMin and StupidTimeMax are the lower and upper bounds, in seconds, passed to
    /// Random.Range for the pause after an attack.
    /// </summary>
    public float StupidTimeMin;

    public float StupidTimeMax;

    /// <summary>
    /// While false, the next Sense schedules one WaitStupidTimeOver and sets this back to true, so
    /// each attack choice starts exactly one pause.
    /// </summary>
    [SerializeField]
    private bool stupidWaitInvoked;

    public override string DamagePart
    {
        get
        {
            return base.DamagePart;
        }

        set
        {
            base.DamagePart = value;
        }
    }

    private Dictionary<string, AttackData> attackDataDictionary;

    private Attacks_Customized attacks_Mx100;

    private GameObject skeleton;

    private Transform aimPoint;

    private Transform mainPlayerAimPoint;

    /// <summary>
    /// Reports the flag set by the latest FindTarget call. It is true when the player is within
    /// warningDistance or when no warning distance is configured, and false when there is no main
    /// player.
    /// </summary>
    public bool IsWarning { get { return warning; } }

    /// <summary>
    /// Recomputed on each Decide pass in which the player is in range and no attack is running.
    /// </summary>
    private bool hasCDoverAttack;

    /// <summary>
    /// Random roll between 0 and 1 that picks the attack slot.
    /// </summary>
    private float ran;

    /// <summary>
    /// Returns the AI to a state where Sense can fire: any pending pause callback is cancelled,
    /// justStopRun is cleared, and the pause is marked as already scheduled, so no new pause starts
    /// until the next attack is chosen.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        stupidWaitInvoked = true;
        justStopRun = false;
        enabled = true;
        CancelInvoke("WaitStupidTimeOver");
    }

    public override void Init(Character monster)
    {
        base.Init(monster);
        enabled = true;
        this.monster = (Monster)monster;
        // The player's aim point is looked up once and kept, so Decide and FindTarget do not
        // search for it every frame.
        this.mainPlayerAimPoint = GunBloodGameData.Instance.MainPlayer.PointController.GetPoint("AimPoint", true);
        this.attackDataDictionary = GameData.Instance.attackDataDictionary;
        // Transform.Find returns null when there is no child named Skeleton, and reading
        // gameObject from it would then throw.
        this.skeleton = transform.Find("Skeleton").gameObject;
        this.aimPoint = monster.PointController.GetPoint("AimPoint", true);
        // The dictionary is looked up only when the id is not the string "-1"; an id missing from
        // the dictionary would throw KeyNotFoundException.
        if (this.monster.CharacterData.monsterData.attackId1.Equals("-1") == false)
        {
            if (attackDataDictionary[this.monster.CharacterData.monsterData.attackId1].attackType != AttackType.PassiveAttack)
            {
            }
        }
        if (this.monster.CharacterData.monsterData.attackId2.Equals("-1") == false)
        {
            if (attackDataDictionary[this.monster.CharacterData.monsterData.attackId2].attackType != AttackType.PassiveAttack)
            {
            }
        }
        if (this.monster.CharacterData.monsterData.specialAttackId.Equals("-1") == false)
        {
        }
        if (this.monster.CharacterData.monsterData.warningDistance > 0)
        {
        }
        this.attacks_Mx100 = this.monster.Attacks;

        // Set to true so that no pause is scheduled until an attack has been chosen.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// Called by name through Invoke from Sense. Clearing justStopRun lets Sense return true again
    /// once the monster is idle.
    /// </summary>
    private void WaitStupidTimeOver()
    {
        justStopRun = false;
    }

    /// <summary>
    /// Returns true only when the monster has left its just-born state, no post-attack pause is
    /// active, and its current movement is IdleMovement.
    /// </summary>
    public override bool Sense()
    {
        if (monster.JustBorn)
        {
            return false;
        }

        // The first Sense after an attack choice schedules the end of the pause, at a random time
        // between StupidTimeMin and StupidTimeMax.
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin, StupidTimeMax));
        }

        if (justStopRun)
        {
            return false;
        }

        if (this.character.CurrentMovement == this.monster.IdleMovement)
        {
            return true;
        }

        return false;
    }

    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    /// <summary>
    /// Chooses the next movement. Every path other than a chosen attack returns IdleMovement and
    /// records it in decideResult.
    /// </summary>
    public override Movement Decide()
    {
        if (GameOver)
        {
            decideResult = monster.IdleMovement;
            return decideResult;
        }

        FindTarget();

        if (mainPlayerInAttackRange && this.monster.Attacks.IsAttacking == false)
        {
            hasCDoverAttack = false;
            // Any non-null attack with CurrentCD at or below zero sets the flag; once set, the
            // flag stays true for the rest of the loop.
            for (int i = 0; i < this.monster.Attacks.AttackList.Count; i++)
            {
                if (this.monster.Attacks.AttackList[i] != null)
                {
                    if (this.monster.Attacks.AttackList[i].CurrentCD <= 0)
                    {
                        hasCDoverAttack = true;
                    }
                }
            }

            if (hasCDoverAttack)
            {
                // Example: with Probability1 = 0.3 and Probability2 = 0.5, a roll of 0.2 picks
                // slot 0; a roll of 0.6 gives 0.6 - 0.3 = 0.3 < 0.5 and picks slot 1; a roll of
                // 0.9 gives 0.6, so it falls through to the slot 2 check.
                ran = UnityEngine.Random.Range(0.0f, 1.0f);
                if (ran < this.monster.CharacterData.monsterData.Probability1)
                {
                    this.monster.Attacks.PrepareAttackData(GunBloodGameData.Instance.MainPlayer, 0);
                } else if (ran - this.monster.CharacterData.monsterData.Probability1 < this.monster.CharacterData.monsterData.Probability2)
                {
                    this.monster.Attacks.PrepareAttackData(GunBloodGameData.Instance.MainPlayer, 1);
                } else if (GunBloodGameData.Instance.MainPlayer.StruggleMovement.StruggleMonster == null)
                {
                    // Attack data for slot 2 is prepared only when the player is not in
                    // RollingMovement.
                    if (GunBloodGameData.Instance.MainPlayer.CurrentMovement != GunBloodGameData.Instance.MainPlayer.RollingMovement)
                        this.monster.Attacks.PrepareAttackData(GunBloodGameData.Instance.MainPlayer, 2);
                }
                else
                {
                    decideResult = monster.IdleMovement;
                    return decideResult;
                }
                
                // Starts the post-attack pause: Sense returns false from now on, and the next
                // Sense call schedules WaitStupidTimeOver.
                justStopRun = true;
                stupidWaitInvoked = false;
                decideResult = this.monster.Attacks;
                return decideResult;
            }
        }

        decideResult = monster.IdleMovement;
        return decideResult;
    }

    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    /// <summary>
    /// The component is disabled on death; Reset and Init turn it back on.
    /// </summary>
    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
        enabled = false;
    }

    /// <summary>
    /// 如果主角离怪物的距离超过一定数值，隐藏怪物
    /// </summary>
    private void DetectPlayer()
    {
        // Only the horizontal gap counts: with the threshold of 13, a player 14 units away on x
        // hides the monster whatever the vertical gap. Because the UI object's activeSelf serves
        // as the hidden flag, each branch acts only when the state changes.
        if (Mathf.Abs(GunBloodGameData.Instance.MainPlayer.transform.position.x - this.character.transform.position.x) > 13)
        {
            if (this.character.CharacterUIController.gameObject.activeSelf)
            {
                this.character.ColliderController.ColliderEnabled = false;
                // For Spine skeletons the whole skeleton object is hidden; for other animation
                // types only the skeleton's first child is hidden.
                if (this.character.AnimationBridge.AnimationType == AnimationType.SkeletonAnimation_Spine)
                {
                    this.character.SkeletonController.gameObject.SetActive(false);
                }
                else
                {
                    this.character.SkeletonController.transform.GetChild(0).gameObject.SetActive(false);
                }
                this.character.CharacterUIController.gameObject.SetActive(false);
            }
        }
        else
        {
            if (this.character.CharacterUIController.gameObject.activeSelf == false)
            {
                this.character.ColliderController.ColliderEnabled = true;
                if (this.character.AnimationBridge.AnimationType == AnimationType.SkeletonAnimation_Spine)
                {
                    this.character.SkeletonController.gameObject.SetActive(true);
                }
                else
                {
                    this.character.SkeletonController.transform.GetChild(0).gameObject.SetActive(true);
                }
                this.character.CharacterUIController.gameObject.SetActive(true);
            }
        }
    }

    private bool warning;
    private bool mainPlayerInAttackRange;

    private void FindTarget()
    {
        // Both flags are cleared first, so an early return leaves them false.
        warning = false;
        mainPlayerInAttackRange = false;

        if (GunBloodGameData.Instance.MainPlayer == null)
        {
            return;
        }

        // A warningDistance of zero or less turns off the warning check, so the player always
        // counts as warned.
        if (monster.CharacterData.monsterData.warningDistance > 0)
        {
            if ((this.aimPoint.position - mainPlayerAimPoint.position).magnitude > monster.CharacterData.monsterData.warningDistance)
            {
                return;
            }
        }

        warning = true;

        // Only attackDistance[0] is used, and the test is strictly less than. For example, with a
        // value of 3, a distance of 2.9 is in range and 3.0 is not.
        if ((this.aimPoint.position - mainPlayerAimPoint.position).magnitude < monster.CharacterData.monsterData.attackDistance[0])
        {
            mainPlayerInAttackRange = true;
        }
    }

    /// <summary>
    /// While true, Sense returns false. It is set when an attack is chosen and cleared by
    /// WaitStupidTimeOver or by Reset.
    /// </summary>
    private bool justStopRun;

    /// <summary>
    /// Compares the x positions of the two aim points; equal x counts as not on the right.
    /// </summary>
    private bool MainPlayerInMyRight()
    {
        if (mainPlayerAimPoint.position.x > aimPoint.position.x)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
