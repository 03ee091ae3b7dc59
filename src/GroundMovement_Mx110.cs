/*
 * Mx100 ground movement with the same speeds, but it always plays walk0, even while warning.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

public class GroundMovement_Mx110 : GroundMovement_Mx100
{

    public override AnimationState AnimationState
    {
        get
        {
            return AnimationState.walk0;
        }
    }
  
}
