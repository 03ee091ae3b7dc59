/*
 * Death movement identical to DeathMovement_Common; Init only forwards to the base.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DeathMovement_Mx999 : DeathMovement_Common
    {
        public override Movement Init(Character character)
        {
            return base.Init(character);
        }
    }
}
