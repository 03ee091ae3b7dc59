/*
 * Buff that only runs the base Init and overrides OnRemove to do nothing, without calling the base
 * version.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_AntiFreeze_Temp : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
    }

    public override void OnRemove()
    {
    }
}
