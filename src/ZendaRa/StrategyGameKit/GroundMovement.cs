/*
 * Ground state with the NONE animation. Init only passes through to Movement, DoMove always
 * returns true and LosingControl always returns false.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class GroundMovement : Movement
    {
        public GroundMovement()
        {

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
                return AnimationState.NONE;
            }
        }

        public override bool DoMove()
        {
            return true;
        }
    }
}
