/*
 * Player version of the hit reaction: a 50/50 choice of HIT0 or HIT1 held for a fixed 0.34 s,
 * after which DoMove keeps requesting IdleMovement.
 */
using UnityEngine;
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DamageMovement_Player : DamageMovement
{

    float holdTime;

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

        // Both the pose roll and the 0.34 s timer are refreshed only when DamageInfo is set;
        // otherwise the previous values remain.
        if (DamageInfo != null)
        {
            ran = UnityEngine.Random.Range(0f, 1f);
            holdTime = 0.34f;
        }
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        // Once the timer is negative, the idle request repeats on every later update until the
        // state changes.
        holdTime -= Time.deltaTime;
        if (holdTime < 0)
        {
            character.NextMovement = character.IdleMovement;
        }
        return base.DoMove();
    }
}
