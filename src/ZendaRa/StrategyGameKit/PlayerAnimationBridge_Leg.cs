/*
 * Drives the leg skeleton on its own object mostly by polling. Every frame it reads the
 * character's current movement, facing and horizontal input, then picks a clip named from an
 * action prefix plus the current weapon's attack id. Rolling picks a one-shot clip that depends on
 * direction. State-change events are used only for melee states: they copy the body's clip onto
 * the legs and switch bone following to Follow mode. All other states are ignored, and no buff
 * handling runs.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Event = Spine.Event;

namespace ZendaRa.StrategyGameKit
{
    public class PlayerAnimationBridge_Leg : PlayerAnimationBridge
    {
        private SkeletonAnimation legSkeleton;

        protected override void Start()
        {
            base.Start();
            legSkeleton = GetComponent<SkeletonAnimation>();
            // Default clip before the first poll; it follows the idle + attack id naming used
            // below.
            legSkeleton.AnimationName = "idle1001";
        }

        void Update()
        {
            // Called each frame rather than from an event, so the leg clip follows movement and
            // input changes with at most one frame of delay.
            OnMovementChanged(this, EventArgs.Empty);
        }

        private void OnMovementChanged(object sender, EventArgs e)
        {
            // The checks are separate ifs, so a later matching block would overwrite an earlier
            // one's clip in the same call.
            if (character.CurrentMovement == character.RollingMovement)
            {
                // Facing 1 plays before_rolling and facing -1 plays after_rolling, both once; any
                // other facing value leaves the clip unchanged.
                if (character.FacingDirection==1)
                {
                    legSkeleton.loop = false;
                    legSkeleton.AnimationName = "before_rolling";
                }
                if (character.FacingDirection == -1)
                {
                    legSkeleton.loop = false;
                    legSkeleton.AnimationName = "after_rolling";
                }
            }
            if (character.CurrentMovement == character.IdleMovement)
            {
                legSkeleton.loop = true;
                legSkeleton.AnimationName = "idle" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
            }
            if (character.CurrentMovement == ((Player)character).SwitchGunMovement || character.CurrentMovement == ((Player)character).AmmoMovement)
            {
                // The sign of HorizontalAxis × FacingDirection separates walking toward the facing
                // side from backing away. Facing -1 with axis -1 gives +1, so walk; facing 1 with
                // axis -1 gives -1, so back.
                if (character.Input.HorizontalAxis * character.FacingDirection > 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "walk" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
                if (character.Input.HorizontalAxis * character.FacingDirection < 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "back" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
                // Zero input shows idle here. The axis must be exactly 0, so even a small nonzero
                // value still picks walk or back.
                if (character.Input.HorizontalAxis == 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "idle" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
            }
            // Ground movement has no zero-input case, so standing still keeps whichever clip was
            // last set.
            if (character.CurrentMovement == character.GroundMovement)
            {
                if (character.Input.HorizontalAxis * character.FacingDirection > 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "walk" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
                if (character.Input.HorizontalAxis * character.FacingDirection < 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "back" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
            }
            if (character.CurrentMovement == character.Attacks)
            {
                if (character.Input.HorizontalAxis * character.FacingDirection > 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "walk" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id; 
                }
                if (character.Input.HorizontalAxis * character.FacingDirection < 0)
                {
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName = "back" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id;
                }
                // While attacking, idle is set to play once rather than loop.
                if (character.Input.HorizontalAxis ==0)
                {
                    legSkeleton.loop = false;
                    legSkeleton.AnimationName = "idle" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id;
                } 
            }
        }

        /// <summary>
        /// Does not call base, so the legs ignore every state except melee ones. The clip set here
        /// lasts only until the next Update poll matches one of the movements above.
        /// </summary>
        protected override void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            String name = args.State.ToString();
            switch (args.State)
            {
                case AnimationState.melee0_A:
                case AnimationState.melee0_B:
                case AnimationState.melee0_C:
                case AnimationState.melee0_D:
                case AnimationState.melee0_E:
                case AnimationState.melee0_F:
                case AnimationState.melee0_G:
                case AnimationState.melee0_H:
                case AnimationState.melee0_I:
                case AnimationState.melee0_J:
                case AnimationState.melee0_K:
                case AnimationState.melee0_L:
                case AnimationState.melee0_M:
                case AnimationState.melee0_N:
                    // melee0 clips loop on the legs and melee1 clips below play once; both switch
                    // the bone follow controller to Follow mode.
                    legSkeleton.loop = true;
                    legSkeleton.AnimationName =name;
                    character.SkeletonController.BoneFollowController.SwitchFollowMode(SkeletonUtilityBone.Mode.Follow, true);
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

                    legSkeleton.loop = false;
                    legSkeleton.AnimationName = name;
                    character.SkeletonController.BoneFollowController.SwitchFollowMode(SkeletonUtilityBone.Mode.Follow, true);
                    break;
            }

        }
        
        
    }
}
