/*
 * Plays a hit reaction, picking HIT0 or HIT1 with equal odds, and holds it for the damage box's
 * targetHoldDuration before asking for IdleMovement. RepeatGainingControl runs the same setup
 * again, so a new hit restarts the timer and rerolls the pose.
 */
using UnityEngine;
using System;
using ZendaRa.StrategyGameKit;

public class DamageMovement_Common : DamageMovement
{

    public override AnimationState AnimationState
    {
        get
        {
            if (ran < 0.5f)
            {
                return AnimationState.HIT0;
            }
            else
            {
                return AnimationState.HIT1;
            }
        }
    }

    float holdTime;

    float ran;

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

        // Without DamageInfo the hold time keeps whatever value was left over from the previous
        // hit.
        if (DamageInfo != null)
        {
            holdTime = DamageInfo.DamageBox.DamageBoxData.targetHoldDuration;
        }

        ran = UnityEngine.Random.Range(0f, 1);
    }

    public void RepeatGainingControl()
    {
        base.GainingControl();

        if (DamageInfo != null)
        {
            holdTime = DamageInfo.DamageBox.DamageBoxData.targetHoldDuration;
        }

        ran = UnityEngine.Random.Range(0f, 1f);
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        // Counts down in game seconds; with a 0.25 s hold and 0.1 s frames the timer goes 0.15,
        // 0.05, -0.05, so idle is first requested on the third update and again on every update
        // after that.
        holdTime -= Time.deltaTime;
        if (holdTime < 0)
        {
            character.NextMovement = character.IdleMovement;
        }
        return base.DoMove();
    }
}
