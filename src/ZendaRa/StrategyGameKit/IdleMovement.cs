/*
 * Base idle movement with no per-frame behaviour. Its animation is IDLE0 or IDLE1 depending on
 * IdleType, DoMove always returns true and LosingControl always returns false; the idle subclasses
 * change the animation and add per-frame checks.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class IdleMovement : Movement
    {
        [HideInInspector]
        public int IdleType = 0;

        public override AnimationState AnimationState
        {
            get
            {
                // Any IdleType other than 0 selects IDLE1.
                if (IdleType == 0)
                {
                    return AnimationState.IDLE0;
                }
                return AnimationState.IDLE1;
            }
        }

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
    }
}
