/*
 * Connects a Character to its Spine skeletons and its built-in Animator, and turns state changes
 * into animation playback. In Start it finds the Character on this object or a parent and
 * registers itself as that character's bridge. It also records which animation systems are present
 * as flags and subscribes to animation-state and time-scale events. On each state change every
 * skeleton plays the animation named after the enum value, with looping taken from the event args.
 * Attack and final fly states start coroutines that wait out the clip, then end the attack or
 * return the character to idle.
 */
using Spine.Unity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ZendaRa.StrategyGameKit {
    public class AnimationBridge : MonoBehaviour {
        [SerializeField]
        protected AnimationType animationType;
        public AnimationType AnimationType { get { return animationType; } }
        /// <summary>
        /// Filled from children in Start only when still null, so a subclass can assign it first;
        /// index 0 is the skeleton used for events and clip durations.
        /// </summary>
        protected SkeletonAnimation[] skeletonAnimation;
        public virtual SkeletonAnimation[] SkeletonAnimation { get { return skeletonAnimation; } }
        /// <summary>
        /// Raised by OnSkinChanged with the event name, and only when something is subscribed.
        /// </summary>
        public event EventHandler<SkinChangeEventArgs> SkinChangeEvent;
        public Animator animator;
        protected Character character;
        protected AnimationEventArgs args;

        public virtual void AnimationStuck(int stuckCount) {
            StartCoroutine(Stuck(stuckCount));
        }

        /// <summary>
        /// Stutters each skeleton in turn: it nearly freezes it (time scale 0.01) for 0.06 s × the
        /// character's TimeScale, then sets 1 for 0.02 s × TimeScale, and repeats the whole pass
        /// count times. With count 2, two skeletons and TimeScale 1 it lasts 2 × 2 × 0.08 = 0.32 s.
        /// Each skeleton ends at time scale 1 whatever the character's TimeScale is.
        /// </summary>
        IEnumerator Stuck(int count) {
            for (int i = 0; i < count; i++) {
                for (int j = 0;j < skeletonAnimation.Length;j++) {
                    skeletonAnimation[j].timeScale = 0.01f;
                    yield return Yielders.GetWaitForSeconds(0.06f * character.TimeScale);
                    skeletonAnimation[j].timeScale = 1f;
                    yield return Yielders.GetWaitForSeconds(0.02f * character.TimeScale);
                }
            }
        }

        /// <summary>
        /// Stops every coroutine on this component, including pending attack and fly waits.
        /// </summary>
        public virtual void StopAllCoroutine() {
            StopAllCoroutines();
        }

        /// <summary>
        /// Copies the character's TimeScale to every skeleton so animation speed follows it.
        /// </summary>
        protected virtual void OnTimeScaleChanged(object sender, TimeScaleChangeEventArgs e) {
            for(int i = 0;i < skeletonAnimation.Length;i++) {
                skeletonAnimation[i].timeScale = character.TimeScale;
            }
        }

        /// <summary>
        /// The Character must exist on this object or a parent, or the following lines throw.
        /// Animation-state subscription happens here, so state changes raised before Start are not
        /// played. The Spine event hook attaches to the first skeleton only.
        /// </summary>
        protected virtual void Start() {
            character = GetComponent<Character>();
            if(character == null) character = GetComponentInParent<Character>();
            character.ChangeAnimationState += AnimationStateChanged;
            if(skeletonAnimation == null) {
                skeletonAnimation = GetComponentsInChildren<SkeletonAnimation>();
            }
            if(skeletonAnimation.Length > 0) {
                skeletonAnimation[0].state.Event += OnSpineResponse;
            }
            animator = GetComponent<Animator>();
            // Registers as the character's bridge; ReturnToPool reads the skeletons through this
            // reference.
            character.AnimationBridge = this;
            if(skeletonAnimation.Length > 0) {
                // Flags are OR-ed onto the serialized value, so an inspector setting is kept and
                // both systems can be recorded at once.
                animationType = animationType | AnimationType.SkeletonAnimation_Spine;
            }
            if(animator != null) {
                animationType = animationType | AnimationType.Animator_Built_in;
            }
            character.TimeScaleChangeEvent += OnTimeScaleChanged;
        }

        private void OnDestroy() {
            if(character != null) {
                character.ChangeAnimationState -= AnimationStateChanged;
                character.TimeScaleChangeEvent -= OnTimeScaleChanged;
            }
        }

        /// <summary>
        /// An event named attackover, matched case-sensitively, ends one attack the same way the
        /// timed wait does.
        /// </summary>
        protected virtual void OnSpineResponse(Spine.TrackEntry trackEntry, Spine.Event e) {
            if(e.Data.name.Equals("attackover")) {
                character.Attacks.FinishOneAfterRoll();
            }
        }

        /// <summary>
        /// Same handling for Animator animation events, which Unity calls by method name with the
        /// string argument.
        /// </summary>
        public void OnAnimatorResponse(string eventName) {
            if(eventName.Equals("attackover")) {
                character.Attacks.FinishOneAfterRoll();
            }
        }

        /// <summary>
        /// The state's enum name is used directly as the animation name, so each state needs a
        /// skeleton animation with exactly that name. ATTACK0 and ATTACK1 start a timed wait that
        /// ends the attack. FLY3 schedules the return to idle from the duration of whatever is on
        /// track 0 of the first skeleton after the name change.
        /// </summary>
        protected virtual void AnimationStateChanged(object sender, AnimationEventArgs args) {
            this.args = args;
            string animationName = args.State.ToString();
            for (int i = 0; i < skeletonAnimation.Length; i++) {
                skeletonAnimation[i].loop = args.Loop;
                skeletonAnimation[i].AnimationName = animationName;
            }
            switch (args.State) {
                case AnimationState.ATTACK0:
                    StartCoroutine("WaitAttackOver");
                    break;
                case AnimationState.ATTACK1:
                    StartCoroutine("WaitAttackOver");
                    break;
                case AnimationState.MOBILE0:
                    break;
                case AnimationState.HIT0:
                    break;
                case AnimationState.HIT1:
                    break;
                case AnimationState.FLY0:
                    break;
                case AnimationState.FLY1:
                    break;
                case AnimationState.FLY2:
                    break;
                case AnimationState.FLY3:
                    StartCoroutine(WaitBlastUpOver(skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale));

                    break;
                case AnimationState.DIE:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After the knock-up clip time, releases the BlastUp movement's forced control and queues
        /// IdleMovement as the next movement.
        /// </summary>
        protected virtual IEnumerator WaitBlastUpOver(float time) {
            yield return Yielders.GetWaitForSeconds(time);
            character.BlastUpMovement.forceControl = false;
            character.NextMovement = character.IdleMovement;
        }

        /// <summary>
        /// Waits the length of the clip on track 0 scaled by TimeScale, e.g. a 0.8 s clip at
        /// TimeScale 1.5 waits 0.53 s, then ends one attack.
        /// </summary>
        protected virtual IEnumerator WaitAttackOver() {
            yield return Yielders.GetWaitForSeconds(skeletonAnimation[0].state.GetCurrent(0).animation.duration / character.TimeScale);
            character.Attacks.FinishOneAfterRoll();
        }


        #region 角色事件

        public virtual void OnSkinChanged(string eventName) {
            if (SkinChangeEvent != null) {
                SkinChangeEvent.Invoke(this, new SkinChangeEventArgs(eventName));
            }
        }

        #endregion

        #region 动画

        /// <summary>
        /// 根据动画名获取某个动画的时长
        /// </summary>
        /// <param name="animationName">动画名</param>
        /// <returns></returns>
        public float GetDurationByName(string animationName) {
            // Reads the length from the Animator clip or from the first skeleton's animation data,
            // depending on the stored type; any other value returns -1.
            if ((animationType & ZendaRa.StrategyGameKit.AnimationType.Animator_Built_in) != 0) {
                return animator.GetClipLength(animationName);
            } else if ((animationType & ZendaRa.StrategyGameKit.AnimationType.SkeletonAnimation_Spine) != 0) {
                return SkeletonAnimation[0].skeleton.Data.FindAnimation(animationName).Duration;
            }
            return -1;
        }


        #endregion
    }
    /// <summary>
    /// Each character creates one instance and reuses it for every state change, so handlers should
    /// not keep it expecting its values to stay fixed.
    /// </summary>
    public class AnimationEventArgs : EventArgs {
        /// <summary>
        /// Only State is set here; PreviousState and Loop are filled by UpdateAnimationEventArgs.
        /// </summary>
        public AnimationEventArgs(AnimationState state, AnimationState previousState) {
            State = state;
        }

        public AnimationState State { get; protected set; }
        public AnimationState PreviousState { get; protected set; }
        public bool Loop { get; protected set; }

        /// <summary>
        /// Loop is true for the idle, movement, first three fly, back, run and melee0 states; all
        /// others, including attacks, hits, FLY3 and DIE, play once.
        /// </summary>
        public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState) {
            State = state;
            PreviousState = previousState;
            switch (state) {
                case ZendaRa.StrategyGameKit.AnimationState.IDLE0:
                case ZendaRa.StrategyGameKit.AnimationState.IDLE1:
                case ZendaRa.StrategyGameKit.AnimationState.MOBILE0:
                case ZendaRa.StrategyGameKit.AnimationState.MOBILE1:
                case ZendaRa.StrategyGameKit.AnimationState.FLY0:
                case ZendaRa.StrategyGameKit.AnimationState.FLY1:
                case ZendaRa.StrategyGameKit.AnimationState.FLY2:
                case ZendaRa.StrategyGameKit.AnimationState.idle:
                case ZendaRa.StrategyGameKit.AnimationState.idle0:
                case ZendaRa.StrategyGameKit.AnimationState.walk:
                case ZendaRa.StrategyGameKit.AnimationState.back:
                case ZendaRa.StrategyGameKit.AnimationState.melee0_A:
                case ZendaRa.StrategyGameKit.AnimationState.melee0_B:
                case ZendaRa.StrategyGameKit.AnimationState.melee0_C:
                case ZendaRa.StrategyGameKit.AnimationState.BACK:
                case ZendaRa.StrategyGameKit.AnimationState.run0:
                    Loop = true;
                    break;
                default:
                    Loop = false;
                    break;
            }
        }
    }

    public static class AnimationStateExtensions {
        private static Dictionary<int, string> animationStatesAsStrings;

        /// <summary>
        /// Builds a value-to-name table once from the enum. Enum members must have distinct values:
        /// Enum.GetValues lists aliases again, and Add would throw on the repeated key, failing the
        /// type's initialization.
        /// </summary>
        static AnimationStateExtensions() {
            // 初始化。

            animationStatesAsStrings = new Dictionary<int, string>();
            foreach (AnimationState state in Enum.GetValues(typeof(AnimationState))) {
                animationStatesAsStrings.Add((int)state, Enum.GetName(typeof(AnimationState), state));
            }
        }

        /// <summary>
        /// 将动画状态枚举值转换为字符类型
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static string AsString(this AnimationState state) {
            // A cast value that no enum member has throws KeyNotFoundException.
            return animationStatesAsStrings[(int)state];
        }
    }
}
