/*
 * Sets the target's TimeScale to the buff value read as a percentage, so 40 gives 0.4, and sets it
 * back to 1 on removal.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_SlowDown : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        character_goal.TimeScale = buffInfo.BuffData.value / 100;
    }

    public override void OnRemove()
    {
        character_goal.TimeScale = 1;
    }
}
