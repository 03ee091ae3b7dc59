/*
 * Freeze state that does nothing on each update and keeps control for exactly as long as the
 * character has a Buff_Freeze buff; its animation state comes from the base Movement.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 冰冻眩晕移动
/// </summary>
public class Freezemovement : Movement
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

    public override bool DoMove()
    {
        return true;
    }

    public override bool ForceMaintainControl()
    {
        if (character.ContainsBuff(BuffType.Buff_Freeze))
        {
            return true;
        }
        else
            return false;
    }
}
