/*
 * Plays the born animation while pushing the character along a curve, then requests the idle
 * movement once the clip has run. GainingControl reads the born clip length the first time and
 * schedules SwitchToIdle after it. DoMove advances unscaled time and translates by the curve value
 * at that progress, and LosingControl cancels the pending switch.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class PoseMovement : Movement
    {
        CurveHelper curveHelper;

        float currentTime;
        /// <summary>
        /// -1 means the clip length has not been read yet.
        /// </summary>
        float timeLength = -1;
        public override AnimationState AnimationState
        {
            get{  return AnimationState.born; }
        }
        public override void Reset()
        {
            base.Reset();
        }
        public override Movement Init(Character character)
        {
            curveHelper = GetComponentInChildren<CurveHelper>();
            return base.Init(character);
        }
        public override void GainingControl()
        {
	       base.GainingControl();
            if (timeLength==-1)
            {
                timeLength = character.AnimationBridge.animator.GetClipLength("born");
            }
            currentTime = 0;
            // Cancelled in LosingControl, so a pose that is interrupted early does not later force
            // idle.
            Invoke("SwitchToIdle", timeLength);
        }

        void SwitchToIdle()
        {
            character.NextMovement = character.IdleMovement;
        }

        public override bool LosingControl()
        {
            CancelInvoke("SwitchToIdle");
	       return base.LosingControl();
        }
        public override bool DoMove()
        {
            currentTime += Time.unscaledDeltaTime;
            // Progress is currentTime / timeLength; e.g. 0.5 s into a 2 s clip samples curve "1"
            // at 0.25. The value is signed by facing and scaled by the character's TimeScale.
            character.Translate(character.FacingDirection * character.TimeScale *
            curveHelper.CurveDictionary["1"].GetValueAt(currentTime / timeLength), 0);
            return base.DoMove();
        }
    }
}
