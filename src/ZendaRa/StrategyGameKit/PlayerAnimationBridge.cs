/*
 * Maps the character's animation-state events onto Spine skeletons: each state's enum name becomes
 * the clip name, and that clip's length then drives follow-up timing. Start wires up the character
 * event, the skeleton array and the Spine event hook. AnimationStateChanged sets every skeleton to
 * the clip and schedules the matching end-of-action callback for attacks, gun switches or melee
 * moves. It then hands the state to CustomizedDeal, which subclasses can override and which adds
 * skill buffs. Spine events fired by the first skeleton play a sound of the same name.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Event = Spine.Event;
namespace ZendaRa.StrategyGameKit
{
    public class PlayerAnimationBridge : AnimationBridge
    {
        protected Attacks_Player playerAttack;
        protected Player player;

        private BuffData buffData;
        private BuffInfo buffInfo;

        /// <summary>
        /// Looks for the Character on this object first, then on a parent; the casts to Player and
        /// Attacks_Player made here are what the handlers below rely on.
        /// </summary>
        protected override void Start()
        {
            character = GetComponent<Character>();
            if (character == null)
            {
                character = GetComponentInParent<Character>();
            }
            character.ChangeAnimationState += AnimationStateChanged;
            if (skeletonAnimation == null)
            {
                // Filled only when unset, so an array assigned in the inspector wins; index 0 is
                // the skeleton whose clip lengths and Spine events are used.
                skeletonAnimation = GetComponentsInChildren<SkeletonAnimation>();
            }
            player = (Player) character;
            character.AnimationBridge = this;
            skeletonAnimation[0].state.Event += OnSpineResponse;
            playerAttack =(Attacks_Player)character.Attacks;
        }

        void OnDestroy()
        {
            if (character != null)
            {
                // Removes the subscription so the character no longer calls into a destroyed
                // bridge.
                character.ChangeAnimationState -= AnimationStateChanged;
            }
        }

        protected override void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            //动画切换的特殊处理

            String name = args.State.ToString();

            for (int i = 0; i < skeletonAnimation.Length; i++)
            {
                skeletonAnimation[i].loop = args.Loop;
                skeletonAnimation[i].AnimationName = name;
            }

            switch (args.State) //动画切换时，状态脚本进行特殊处理的
            {
                case AnimationState.attack0:
                    // Clears the attack flag once the clip ends in scaled time: a 1.2 s clip at
                    // TimeScale 2 fires after 0.6 s. GetCurrent(0) reads the clip just assigned
                    // above.
                    Invoke("AttackAnim", skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
                    break;

                case AnimationState.switchGun:
                    player.SwitchGunMovement.Invoke("SwitchOver", 
                        skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
                    break;

                case AnimationState.DIE:
                    break;

                case AnimationState.before_rolling:
                    // Stores the raw clip length, not divided by TimeScale; a zero-length clip is
                    // bumped to 0.00001 so the stored time stays positive.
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
                    player.StruggleMovement.Invoke("StruggleOver", skeletonAnimation[0].state.GetCurrent(0).animation.duration/character.TimeScale);
                    break;
            }
            CustomizedDeal(args.State);
        }

        private void AttackAnim()
        {
            playerAttack.AttackAnim = false;
        }

        protected virtual void CustomizedDeal(AnimationState State)
        {
            switch (State)
            {
                case AnimationState.SKILL0:
                    buffData = new BuffData();
                    buffData.buffType = BuffType.Buff_PassThrough;
                    // The buff lasts the unscaled length of the skill clip, with the caster as
                    // both source and target.
                    buffData.duration = skeletonAnimation[0].state.GetCurrent(0).animation.duration;
                    buffInfo = new BuffInfo(buffData);
                    BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
                    break;

                case AnimationState.SKILL5:
                    buffData = new BuffData();
                    buffData.buffType = BuffType.Buff_Invincible;
                    buffData.duration = skeletonAnimation[0].state.GetCurrent(0).animation.duration;
                    buffInfo = new BuffInfo(buffData);
                    BuffSystem.GetInstance().AddSingleBuff(buffInfo, character, character);
                    break;

            }
        }

        private void OnSpineResponse(TrackEntry trackEntry, Event e)
        {
            AudioManager.Instance.PlayTone(e.Data.name);
        }
    }
}
