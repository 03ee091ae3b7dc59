/*
 * Stand-up motion that, on gaining control, slides the character 2.5 units along x and returns
 * control to the ground movement when the current Spine animation ends. GainingControl starts two
 * coroutines: one waits for the animation's duration, the other waits 0.45 seconds before DoMove
 * begins easing the position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;
using DG.Tweening;

public class StandUpMovement_Common : StandUpMovement
{
    //起身时前进距离
    const float moveFrontDistance=2.5f;
    //最终身位置
    float finalPosition;
    float lerpPosition;
    //是否开始前进
    bool moveFront;
    public override AnimationState AnimationState
    {
        get
        {
            return base.AnimationState;
        }
    }
    public override Movement Init(Character character)
    {
        return base.Init(character);
    }

    public override void Reset()
    {
        base.Reset();
    }
    public override bool DoMove()
    {
        if (moveFront)
        {
            // Covers 20% of the remaining gap per call, so the position nears finalPosition
            // without landing on it; a 2.5 gap shrinks to 2.0, then 1.6.
            lerpPosition = Mathf.Lerp(lerpPosition, finalPosition,0.2f);
            transform.position = new Vector3(lerpPosition, transform.position.y, transform.position.z);
        }

        return true;
    }


    public override bool LosingControl()
    {
        moveFront = false;
        return false;
    }
    public  override void GainingControl()
    {
        // Duration comes from track 0 of the first skeleton animation, as it stands when control
        // is gained.
        StartCoroutine(CountAnimationStop(character.AnimationBridge.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));
        if (character.TeamType == TeamType.Player)
        {
            // Player-team characters move toward +x; every other team moves toward -x.
            finalPosition = transform.position.x + moveFrontDistance;
        }else
        {
            finalPosition = transform.position.x - moveFrontDistance;
        }
        lerpPosition = transform.position.x;
        StartCoroutine(MoveFront());
    }
    IEnumerator MoveFront()
    {
        yield return Yielders.GetWaitForSeconds(0.45f);
        moveFront = true;
    }
    IEnumerator CountAnimationStop(float time)
    {
        yield return Yielders.GetWaitForSeconds(time);
        character.NextMovement = character.GroundMovement;
    }
}
