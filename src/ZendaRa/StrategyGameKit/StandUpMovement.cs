/*
 * Base stand-up movement with no behaviour: it plays FLY0, ignores gaining control, returns true
 * from DoMove and false from LosingControl. StandUpMovement_Common adds the actual rise and
 * forward slide.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;
using DG.Tweening;

namespace ZendaRa.StrategyGameKit
{
    public class StandUpMovement : Movement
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
                return AnimationState.FLY0;
            }
        }
        public override bool DoMove()
        {
            return true;
        }
    }
}
