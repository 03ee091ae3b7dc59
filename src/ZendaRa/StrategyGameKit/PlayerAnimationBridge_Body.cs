/*
 * Body-layer variant of the animation bridge that drives only the Spine skeleton on its own object
 * and recognises per-weapon states whose names end in a numeric id. Each state sets the body clip.
 * Then, depending on the state group, it schedules the end of an attack, a weapon switch or a
 * melee move after the clip's scaled length, or it records the rolling clip length. CustomizedDeal
 * runs last for every state, so skill buffs still apply.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Event = Spine.Event;
namespace ZendaRa.StrategyGameKit
{
    public class PlayerAnimationBridge_Body : PlayerAnimationBridge
    {
        private SkeletonAnimation bodySkeleton;

        protected override void Start()
        {
            base.Start();
            // The body clip is set on this component only, while the timing below still reads
            // skeletonAnimation[0] from the base setup.
            bodySkeleton = GetComponent<SkeletonAnimation>();
        }

        /// <summary>
        /// Replaces the base handler entirely; base.AnimationStateChanged is never called, so the
        /// all-skeleton loop there doesn't run.
        /// </summary>
        protected override void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            String name = args.State.ToString();

            // Unlike the base class, only this object's skeleton changes here; the legs are left
            // to their own bridge.
            bodySkeleton.loop = args.Loop;
            bodySkeleton.AnimationName = name;

            switch (args.State)
            {
                case AnimationState.attack1001:
                case AnimationState.attack1002:
                case AnimationState.attack1003:
                case AnimationState.attack1004:
                case AnimationState.attack1005:
                case AnimationState.attack1006:
                case AnimationState.attack1007:
                case AnimationState.attack1008:
                case AnimationState.attack1009:
                case AnimationState.attack1010:
                case AnimationState.attack1011:
                case AnimationState.attack1012:
                case AnimationState.attack1013:
                case AnimationState.attack1014:
                case AnimationState.attack1015:
                case AnimationState.attack1016:
                case AnimationState.attack1017:
                case AnimationState.attack1018:
                case AnimationState.attack1019:
                case AnimationState.attack1020:
                case AnimationState.attack1021:
                case AnimationState.attack1022:
                case AnimationState.attack1023:
                case AnimationState.attack1024:
                case AnimationState.attack1025:
                    // Each weapon's attack clip ends by clearing the attack flag after length /
                    // TimeScale seconds, e.g. a 0.9 s clip at TimeScale 1.5 gives 0.6 s.
                    Invoke("AttackAnim", skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
                    break;

                case AnimationState.switchGun1001:
                case AnimationState.switchGun1002:
                case AnimationState.switchGun1003:
                case AnimationState.switchGun1004:
                case AnimationState.switchGun1005:
                case AnimationState.switchGun1006:
                case AnimationState.switchGun1007:
                case AnimationState.switchGun1008:
                case AnimationState.switchGun1009:
                case AnimationState.switchGun1010:
                case AnimationState.switchGun1011:
                case AnimationState.switchGun1012:
                case AnimationState.switchGun1013:
                case AnimationState.switchGun1014:
                case AnimationState.switchGun1015:
                case AnimationState.switchGun1016:
                case AnimationState.switchGun1017:
                case AnimationState.switchGun1018:
                case AnimationState.switchGun1019:
                case AnimationState.switchGun1020:
                case AnimationState.switchGun1021:
                case AnimationState.switchGun1022:
                case AnimationState.switchGun1023:
                case AnimationState.switchGun1024:
                case AnimationState.switchGun1025:
                    // Logs the state name and current movement, then schedules SwitchOver on the
                    // switch-gun movement with the same scaled delay.
                    Debugx.Log("SwitchOver" + name + "   "+ player.CurrentMovement);
                    player.SwitchGunMovement.Invoke("SwitchOver",
                        skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
                    break;

                case AnimationState.DIE:
                    break;

                case AnimationState.before_rolling:
                case AnimationState.after_rolling:
                    // Both roll directions share one stored, unscaled length; zero becomes 0.00001
                    // so the value stays positive.
                    player.RollingMovement.rollingAnimTime =
                        skeletonAnimation[0].state.GetCurrent(0).animation.duration;
                    if (player.RollingMovement.rollingAnimTime == 0)
                    {
                        player.RollingMovement.rollingAnimTime = 0.00001f;
                    }
                    break;
                case AnimationState.melee1_A:
                case AnimationState.melee1_B:
                case AnimationState.melee1_C:
                case AnimationState.melee1_D:
                case AnimationState.melee1_E:
                case AnimationState.melee1_F:
                case AnimationState.melee1_G:
                case AnimationState.melee1_H:
                case AnimationState.melee1_I:
                case AnimationState.melee1_J:
                case AnimationState.melee1_K:
                case AnimationState.melee1_L:
                case AnimationState.melee1_M:
                case AnimationState.melee1_N:
                   
                    // Only melee1 states end the struggle here; melee0 states get no timing, and
                    // neither do DIE or any state not listed.
                    player.StruggleMovement.Invoke("StruggleOver", skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
                    break;
            }
            // Runs for every state, including those with no case above.
            CustomizedDeal(args.State);
        }
    }
}
