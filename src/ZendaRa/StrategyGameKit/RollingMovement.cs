/*
 * Player roll that moves along a curve for 0.4 seconds, grants an invincibility buff for the same
 * time, and requests idle when the time runs out. GainingControl saves the gun IK bone's local
 * pose, switches bone following to Follow and adds the buff. LosingControl puts the saved gun IK
 * pose back.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class RollingMovement : Movement
    {
        CurveHelper curveHelper;
        Player player;
        float timePointer;
        public float rollingAnimTime;
        BuffData buffData;
        BuffInfo buffInfo;
        Vector3 gunIKpos;
        Quaternion gunIKrotation;
        public override void Reset()
        {
            base.Reset();
        }
        public override Movement Init(Character character)
        {
            player = GetComponent<Player>();
            curveHelper = GetComponentInChildren<CurveHelper>();
            // Init overwrites any inspector value of the public rollingAnimTime with 0.4. The buff
            // data and info are built once here and reused for every roll.
            rollingAnimTime = 0.4f;
            buffData = new BuffData();
            buffData.buffType = BuffType.Buff_Invincible;
            buffData.duration = rollingAnimTime;
            buffData.effectResourcePath = string.Empty;
            buffInfo = new BuffInfo(buffData);
            return base.Init(character);
        }

        public override void GainingControl()
        {
            gunIKpos = player.ShootController.GunIK.localPosition;
            gunIKrotation = player.ShootController.GunIK.localRotation;
            timePointer = 0;
            // The current rolling time is copied into the shared buff on each roll, so changing
            // rollingAnimTime also changes how long invincibility lasts.
            buffInfo.BuffData.duration = rollingAnimTime;
            player.SkeletonController.BoneFollowController.SwitchFollowMode(SkeletonUtilityBone.Mode.Follow, true);
            BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
        }
        public override bool LosingControl()
        {
            player.ShootController.GunIK.localPosition = gunIKpos;
            player.ShootController.GunIK.localRotation = gunIKrotation;
            return false;
        }
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.before_rolling;
            }
        }
        public override bool DoMove()
        {
            if (player.FacingDirection==1)
            {
                // Curve "0" is sampled at normalized time and scaled by YmapToValue to give this
                // frame's offset, negated for facing -1; any other facing value moves nothing.
                player.Translate(curveHelper.CurveDictionary["0"].Curve.Evaluate(timePointer / rollingAnimTime) * curveHelper.CurveDictionary["0"].YmapToValue, 0);
            }
            if (player.FacingDirection==-1)
            {
                player.Translate(-curveHelper.CurveDictionary["0"].Curve.Evaluate(timePointer / rollingAnimTime) * curveHelper.CurveDictionary["0"].YmapToValue, 0);
            }
            // Time advances after the move, so the first frame samples the curve at 0; once the
            // total passes 0.4, e.g. at 0.41, idle is requested.
            timePointer += Time.deltaTime;
            if (timePointer > rollingAnimTime)
            {
                player.NextMovement = player.IdleMovement;
            }
            return true;
        }
      
    }
}
