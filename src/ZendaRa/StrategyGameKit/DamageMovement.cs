/*
 * Movement state for taking a hit. Init selects the HIT0 animation before base Init stores the
 * character. DoMove always returns true and LosingControl always returns false; DamageInfo is a
 * public field hidden from the Inspector.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageMovement : Movement
    {
        [HideInInspector]
        public DamageInfo DamageInfo;

        private AnimationState animation;

        public override AnimationState AnimationState { get { return this.animation; } }

        public override bool DoMove()
        {
            return true;
        }

        public override void GainingControl()
        {

        }

        public override bool LosingControl()
        {
            return false;
        }

        public override Movement Init(Character character)
        {
            this.animation = AnimationState.HIT0;
            return base.Init(character);
        }





    }

}
