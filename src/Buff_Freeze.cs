/*
 * Freezes the target. Init queues the target's freeze movement, stops its animation and attack
 * coroutines, and sets its TimeScale to 0. OnRemove sets TimeScale back to 1 and, unless a dizzy
 * buff remains, ends the current attack without resetting its cooldown.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Freeze : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.NextMovement = character_goal.Freezemovement;
        character_goal.AnimationBridge.StopAllCoroutine();
        if (character_goal.Attacks != null)
        {
            character_goal.Attacks.StopAllCoroutines();
        }
        character_goal.TimeScale = 0;
    }

    public override void OnRemove()
    {
        character_goal.TimeScale = 1;
        if (character_goal.ContainsBuff(BuffType.Buff_Dizzy) == false
            && character_goal.Attacks != null)
        {
            character_goal.Attacks.AddCD(Time.deltaTime);
            character_goal.Attacks.FinishAttackWithoutResetCD();
        }
    }

    protected override void DoLateUpdate()
    {
        // OnRemove runs first, so TimeScale is back to 1 before the character is killed and
        // returned to its pool.
        if (character_goal.Blood <= 0)
        {
            OnRemove();
            character_goal.Kill(null);
            character_goal.ReturnToPool();
        }
    }
}
