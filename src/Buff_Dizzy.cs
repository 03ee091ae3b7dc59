/*
 * Dizziness buff. Init queues the target's DizzyMovement and stops coroutines on the target's
 * attacks and animation bridge. Each late update shows the particle at DizzyPoint only while the
 * target is in its ground or idle movement. OnRemove hides the particle and, unless a freeze buff
 * is still present, ends the current attack without resetting its cooldown.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Dizzy : Buff
{
    private GameObject dizzyParticle;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        // The DizzyPoint transform's own object is the one shown and hidden.
        dizzyParticle = character_goal.PointController.GetPoint("DizzyPoint", true).gameObject;
        character_goal.NextMovement = character_goal.DizzyMovement;
        if (character_goal.Attacks != null)
        {
            character_goal.Attacks.StopAllCoroutines();
        }
        character_goal.AnimationBridge.StopAllCoroutines();
    }

    public override void OnRemove()
    {
        dizzyParticle.SetActive(false);
        // Buff_Freeze makes the same check against this buff, so whichever of the two is removed
        // last finishes the attack.
        if (!character_goal.ContainsBuff(BuffType.Buff_Freeze)
            && character_goal.Attacks != null)
        {
            // One frame's time is added to the cooldown before the attack is ended without a
            // cooldown reset.
            character_goal.Attacks.AddCD(Time.deltaTime);
            character_goal.Attacks.FinishAttackWithoutResetCD();
        }
    }

    protected override void DoLateUpdate()
    {
        if (character_goal.CurrentMovement == character_goal.GroundMovement || character_goal.CurrentMovement == character_goal.IdleMovement)
        {
            if (character_goal.CurrentMovement != character_goal.DeathMovement)
            {
                dizzyParticle.SetActive(true);
            }
            else
            {
                dizzyParticle.SetActive(false);
            }
        }
        else
        {
            dizzyParticle.SetActive(false);
        }
    }
}
