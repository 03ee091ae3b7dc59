/*
 * Player idle whose animation name is "idle" plus the current attack's data id, parsed into the
 * animation enum, so the idle pose follows the equipped weapon. Everything else defers to the base
 * idle.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class IdleMovement_Player : IdleMovement
    {
        public override AnimationState AnimationState
        {
            get
            {
                // Every weapon id needs an idle enum member, or Enum.Parse throws whenever the
                // animation is queried.
                return (AnimationState)Enum.Parse(typeof(AnimationState), "idle" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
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

        private void AimTarget()
        {
            // Aims only once a shoot controller exists, then cancels any further pending invoke of
            // this method.
            if (((Player)character).ShootController != null)
            {
                ((Player)character).ShootController.AimTarget();
                CancelInvoke("AimTarget");
            }
        }

        public override bool LosingControl()
        {
            return base.LosingControl();
        }
        public override bool DoMove()
        {
            return base.DoMove();
        }
    }
}
