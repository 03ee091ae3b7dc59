/*
 * Makes the target's colliders triggers. On removal they turn back from triggers only if
 * Buff_PassThrough_Temp is not also present, so either buff can end first without undoing the
 * other.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;


public class Buff_PassThrough : Buff
{
    private Collider2D[] colliderBoxArray;
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.ColliderController.IsTrigger = true;
    }

    public override void OnRemove()
    {
        if (!character_goal.ContainsBuff(BuffType.Buff_PassThrough_Temp))
        {
            character_goal.ColliderController.IsTrigger = false;
        }
    }
}
