/*
 * Drives a monster's ground movement, with speed and animation chosen by the AI's warning flag and
 * by whether the skeleton reports a lost leg. Init caches the AI component. GainingControl resets
 * a looping timer and reads the walk0 clip length. Each DoMove call scales the input axes by the
 * chosen speed for the frame, then turns the character toward the sign of the horizontal input.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

public class GroundMovement_Mx100 : GroundMovement
{
    AI_Mx100 ai_Mx100;
    CurveHelper curveHelper;

    float timePointer;
    float animLength;

    /// <summary>
    /// Matches the speed choice in DoMove: run0 plays only while warning with both legs; a lost leg
    /// or no warning falls back to walk0.
    /// </summary>
    public override AnimationState AnimationState
    {
        get
        {
            if (ai_Mx100.IsWarning)
            {
                //断腿状态跑不动
                if (character.SkeletonController.LegLosed)
                {
                    return AnimationState.walk0;
                }
                else
                {
                    return AnimationState.run0;
                }
            }
            else { 
            return AnimationState.walk0;
            }
        }
    }
    public override void Reset()
    {
        base.Reset();
    }
    public override Movement Init(Character character)
    {
        ai_Mx100 = GetComponent<AI_Mx100>();
        curveHelper = GetComponentInChildren<CurveHelper>();
        return base.Init(character);
    }
    public override void GainingControl()
    {
        base.GainingControl();
        timePointer = 0;
        // The clip length is read again on every gain of control, and DoMove's timer wraps against
        // it.
        animLength = character.AnimationBridge.animator.GetClipLength("walk0");
    }
    public override bool LosingControl()
    {
        return base.LosingControl();
    }
    public override bool DoMove()
    {
        timePointer += Time.deltaTime;
        // Wraps to this frame's delta rather than zero; e.g. with a 1.0 s clip, 0.98 + 0.03 gives
        // 1.01, which wraps to 0.03.
        if (timePointer > animLength)
        {
            timePointer = Time.deltaTime;
        }
        //触发模式和普通模式的区别
        if (ai_Mx100.IsWarning)
        {
            //断腿状态跑不动
            if (character.SkeletonController.LegLosed)
            {
                character.Translate(character.CharacterData.monsterData.speedwalk * character.Input.Axis.x * Time.deltaTime,
                    character.CharacterData.monsterData.speedwalk * character.Input.Axis.y * Time.deltaTime);
            }
            else
            {
                character.Translate(character.CharacterData.monsterData.speedwarning * character.Input.Axis.x * Time.deltaTime,
                    character.CharacterData.monsterData.speedwarning * character.Input.Axis.y * Time.deltaTime);
            }
        }
        else {
            character.Translate(character.CharacterData.monsterData.speedforward * character.Input.Axis.x * Time.deltaTime,
                 character.CharacterData.monsterData.speedforward * character.Input.Axis.y * Time.deltaTime);            
        }
        // A horizontal axis of exactly zero leaves the facing unchanged.
        if (character.Input.Axis.x > 0)
        {
            character.SwitchDirection(1);
        }
        else if (character.Input.Axis.x < 0)
        {
            character.SwitchDirection(-1);
        }
     
       
       
        return base.DoMove();
    }

}
