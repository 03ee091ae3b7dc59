/*
 * Keeps a timer that Init resets to zero and each late update advances by the frame's delta time;
 * CalculateDamage returns its input unchanged.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_FinalDamageChange_Time : Buff
{
    private float accumulatedTime;

    public float CalculateDamage(Character beHurtCharacter, float damage)
    {
        return damage;
    }

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        accumulatedTime = 0;
    }

    protected override void DoLateUpdate()
    {
        accumulatedTime += Time.deltaTime;
    }
}
