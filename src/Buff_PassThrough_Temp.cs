/*
 * Makes the target's colliders triggers, the same as Buff_PassThrough. On removal it checks for
 * that buff instead, so whichever of the two is removed last turns the colliders back from
 * triggers.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 遇到屏障状态，将人物人物角色的碰撞设置为触发器，用于穿过屏障，该状态再屏障接触时被赋予，解除时撤销。
/// </summary>
public class Buff_PassThrough_Temp : Buff
{
    private Collider2D[] colliderBoxArray;
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.ColliderController.IsTrigger = true;
    }

    public override void OnRemove()
    {
        // While Buff_PassThrough is still present, the colliders stay triggers.
        if (!character_goal.ContainsBuff(BuffType.Buff_PassThrough))
        {
            character_goal.ColliderController.IsTrigger = false;
        }
    }
}
