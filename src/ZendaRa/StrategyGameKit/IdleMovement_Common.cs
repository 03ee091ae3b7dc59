/*
 * Idle movement for ordinary characters that plays idle0 and, on each DoMove, requests the death
 * movement once blood is zero.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class IdleMovement_Common : IdleMovement
    {
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.idle0;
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
            return base.LosingControl();
        }

        public override bool DoMove()
        {
            // Only blood of exactly zero triggers this. The request goes through NextMovement
            // rather than switching directly, and it is set again on every call while blood stays
            // zero.
            if (character.Blood == 0)
            {
                character.NextMovement = character.DeathMovement;
            }

            return base.DoMove();
        }
    }
}
