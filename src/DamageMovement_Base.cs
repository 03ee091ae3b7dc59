/*
 * Plays the HIT0 hit reaction and asks for IdleMovement on every DoMove, so no hold time is
 * applied; the other overrides only forward to DamageMovement.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DamageMovement_Base : DamageMovement
{

    public override AnimationState AnimationState
    {
        get
        {
            return AnimationState.HIT0;
        }
    }

    float holdTime;

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        return base.Init(character);
    }

    public override void GainingControl()
    {
        base.GainingControl();
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    /// <summary>
    /// NextMovement is set before the base DoMove runs, so the return to idle is already queued on
    /// the very first update.
    /// </summary>
    public override bool DoMove()
    {
        character.NextMovement = character.IdleMovement;

        return base.DoMove();
    }
}
