/*
 * Same death as DeathMovement_Common, but afterwards it disables the character's colliders
 * entirely.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DeathMovement_Mx998 : DeathMovement_Common
{
    public override void GainingControl()
    {
        base.GainingControl();
        character.ColliderController.ColliderEnabled = false;
    }
}
