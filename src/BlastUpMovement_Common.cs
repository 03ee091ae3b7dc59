/*
 * Drives a character through a vertical knock-up fall. GainingControl applies a temporary
 * anti-freeze buff, makes the collider a trigger and cancels any attack in progress. DoMove then
 * pulls the character down by scaled gravity each frame until it drops below y = -1.9. There a
 * living character is clamped to that height with the FLY3 pose, and a dead one is killed and
 * pooled. LosingControl removes the buff and restores solid collision.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

/// <summary>
/// 击飞方式
/// </summary>
public class BlastUpMovement_Common : BlastUpMovement
{
    /// <summary>
    /// Reports the pose last set by DoMove; nothing in this class sets it before a living character
    /// lands.
    /// </summary>
    public override AnimationState AnimationState
    {
        get
        {
            return animationState;
        }
    }

    /// <summary>
    /// 重力倍率,数越大重力越大
    /// </summary>
    [Header("重力倍率,数越大重力越大")]
    public float GravityScale = 0.1f;
    /// <summary>
    /// 速度阈值(正数),在此阈值内角色采用空中平躺的击飞动画-FLY1
    /// </summary>
    [Header("速度阈值(正数),在此阈值内角色采用空中平躺的击飞动画-FLY1")]
    public float SpeedThreshold = 0.5f;
    float speed;
    int direction;

    float deltaHeight;

    //反冰冻
    BuffData antiFreezeBuff;

    AnimationState animationState;

    /// <summary>
    /// Zeroes the vertical speed and builds the anti-freeze buff template once, so GainingControl
    /// can hand out a fresh BuffInfo from it on each entry.
    /// </summary>
    public override Movement Init(Character character)
    {
        BlastVelocityRemain = 0;

        antiFreezeBuff = new BuffData();
        antiFreezeBuff.buffType = BuffType.Buff_AntiFreeze_Temp;

        return base.Init(character);
    }

    // 当一个角色的状态从该独占状态转换成另一个状态，会调用该方法
    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// 抛物线落地			 
    /// </summary>
    public override bool DoMove()
    {
        deltaHeight = transform.position.y - -1.9f;
        // Falling is only simulated while the character is in some other movement; if it is
        // already in ground or idle movement, only the death check below runs.
        if (character.CurrentMovement != character.GroundMovement && character.CurrentMovement != character.IdleMovement)
        {
            //地面
            if (transform.position.y < -1.9f)
            {
                // A dead character is killed and returned to the pool instead of being placed on
                // the floor; the isPooled check keeps a character that is already pooled from
                // being killed or pooled a second time.
                if (character.Blood <= 0)
                {
                    if (!character.isPooled)
                    {
                        character.Kill(null);
                        character.ReturnToPool();
                    }
                }
                else
                {
                    // Snaps exactly onto the floor height so the next frame's y < -1.9 test fails,
                    // and clears the speed so no leftover fall carries over.
                    transform.position = new Vector3(transform.position.x, -1.9f, 0);
                    BlastVelocityRemain = 0;

                    animationState = AnimationState.FLY3;
                }
            }
            else
            {
                // Integrates gravity into the vertical speed: with gravity.y = -9.81, a 0.02 s
                // frame and GravityScale 0.1, the speed drops by about 0.0196 each frame, and
                // Translate then moves by that speed per frame without a further time factor.
                BlastVelocityRemain += Physics2D.gravity.y * Time.deltaTime * GravityScale;
                character.Translate(0, BlastVelocityRemain);
            }
        }
        else
        {
            if (character.Blood <= 0)
            {
                if (!character.isPooled)
                {
                    character.Kill(null);
                    character.ReturnToPool();
                }

            }

        }
        return true;
    }

    /// <summary>
    /// The buff is applied with the character as both source and target; the trigger collider stops
    /// physical collisions while airborne, and the attack is ended without restarting its cooldown.
    /// </summary>
    public override void GainingControl()
    {
        BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(antiFreezeBuff), character, character);

        character.ColliderController.IsTrigger = true;
        character.Attacks.FinishAttackWithoutResetCD();

        // reset the hitmovement-steady
        character.AnimationBridge.StopCoroutine("WaitAttackOver");
    }

    /// <summary>
    /// Undoes GainingControl: removes the temporary anti-freeze buff by type and restores a solid
    /// collider.
    /// </summary>
    public override bool LosingControl()
    {
        BuffSystem.GetInstance().ForceRemoveSingleBuff(BuffType.Buff_AntiFreeze_Temp, character);
        character.ColliderController.IsTrigger = false;
        return false;
    }

    /// <summary>
    /// Returns the inherited forceControl flag unchanged; nothing in this class sets it.
    /// </summary>
    public override bool ForceMaintainControl()
    {
        return forceControl;
    }
}
