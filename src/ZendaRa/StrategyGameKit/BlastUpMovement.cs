/*
 * Movement state that plays the FLY0 animation. DoMove always returns true and LosingControl
 * always returns false. Init zeroes BlastVelocityRemain before base Init stores the character;
 * forceControl is a public flag not read in this class.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BlastUpMovement : Movement
    {
        public bool forceControl = false;
        public BlastUpMovement()
        {

        }

        //过载 ,王牌敌机死亡时,给的爆炸的速度给残留时间
        public float BlastVelocityRemain
        {
            get;
            set;
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            this.BlastVelocityRemain = 0;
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
                return AnimationState.FLY0;
            }
        }

        public override bool DoMove()
        {
            return true;
        }
    }
}
