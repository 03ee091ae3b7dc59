/*
 * Player death that keeps the current weapon's idle pose, named "idle" plus its attack id, in
 * place of die0 or melee1.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
    public class DeathMovement_Player : DeathMovement_Common
    {
        public override AnimationState AnimationState
        {
            get
            {
                return (AnimationState)Enum.Parse(typeof(AnimationState), "idle" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id); ;
            }
        }
    }
}
