/*
 * Jump movement with no motion of its own: it plays IDLE0, does nothing on gaining control,
 * returns true from DoMove and false from LosingControl.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class JumpMovement : Movement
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
        public override bool DoMove()
        {
            return true;
        }
    }
}
