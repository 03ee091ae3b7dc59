/*
 * Base dodge state that DodgeMovement_Common builds on: it keeps the inherited animation state and
 * setup, returns false from LosingControl and true from DoMove, and moves nothing itself.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class DodgeMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get
            {
                return base.AnimationState;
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
            base.GainingControl();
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
