/*
 * Removes itself once the target makes an attack after the buff starts. Init records the Attacks
 * counter, and each late update compares the current count against it. When the count has risen,
 * the buff is removed from the target's list and the component is destroyed. CalculateDamageChange
 * returns the damage unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_FirstAttackAward : Buff
{
    private int initAttackCount;

    public float CalculateDamageChange(float damage)
    {
        return damage;
    }

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        if (character_goal.Attacks != null)
        {
            // Without Attacks the baseline stays 0, and the late update check never removes the
            // buff.
            initAttackCount = character_goal.Attacks.AttackCount;
        }

        base.StopAllCoroutines();
    }

    protected override void DoLateUpdate()
    {
        if (character_goal.Attacks != null 
            && character_goal.Attacks.AttackCount - initAttackCount > 0)
        {
            character_goal.BuffList.Remove(this);
            Destroy(this);
        }
    }
}
