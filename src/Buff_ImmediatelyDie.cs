/*
 * On Init, kills the target outright with probability buffData.value. For example, with a value of
 * 0.25, a roll of 0.1 sets blood to 0 and calls the hurt box's Damage. A value of zero never
 * kills.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_ImmediatelyDie : Buff
{
    private float ran;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        ran = UnityEngine.Random.Range(0.0f, 1.0f);
        if (ran < this.buffData.value)
        {
            character_goal.SetBlood(0, true);
            character_goal.CharacterHurtBox.Damage();
        }
    }
}
