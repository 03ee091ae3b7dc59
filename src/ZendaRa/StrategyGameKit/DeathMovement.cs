/*
 * Death state that sets IDLE0 as its animation in Init and gives GainingControl an empty body;
 * everything else comes from Movement.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DeathMovement : Movement
    {
        private AnimationState animation;
        public override Movement Init(Character character)
        {
            this.animation = AnimationState.IDLE0;
            return base.Init(character);
        }
        public override AnimationState AnimationState { get { return this.animation; } }
        public override void GainingControl()
        {
        }
    }
}
