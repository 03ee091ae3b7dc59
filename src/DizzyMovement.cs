/*
 * Stun state that shows IDLE0 and does nothing on each update; ForceMaintainControl keeps it
 * active for as long as the character carries a Buff_Dizzy buff, so leaving it depends on that
 * buff being removed.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DizzyMovement : Movement
{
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
        
    }

    public override bool LosingControl()
    {
        return false;
    }

    public override AnimationState AnimationState
    {
        get
        {
            return AnimationState.IDLE0;
        }
    }

    public override bool ForceMaintainControl()
    {
        return character.ContainsBuff(BuffType.Buff_Dizzy);
    }

    public override bool DoMove()
    {
        return true;
    }
}
