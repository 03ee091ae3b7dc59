/*
 * Base MonoBehaviour for character states. Every virtual member has a neutral default for
 * subclasses such as GroundMovement, DamageMovement and DeathMovement to override: facing 0, no
 * movement, no control changes, snapping to ground, priority 0 and the IDLE0 animation. Init
 * stores the owning character and returns this, so calls can be chained. MovementInfo separately
 * holds a name and a description, set once through its constructor.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Movement : MonoBehaviour
    {

        protected Character character;

        public Movement()
        {

        }

        public virtual int FacingDirection { get { return 0;} }

        /// <summary>
        /// Subclasses set their own fields first and then return base.Init, so the character is
        /// stored last and this same instance is returned.
        /// </summary>
        public virtual Movement Init(Character character)
        {
            this.character = character;
            return this;
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// The base returns false, while GroundMovement, DamageMovement and BlastUpMovement return
        /// true.
        /// </summary>
        public virtual bool DoMove()
        {
            return false;
        }

        public virtual void DoDamage(DamageInfo info)
        {

        }

        public virtual void DoDeath(DamageInfo info)
        {

        }

        public virtual void GainingControl()
        {

        }

        public virtual bool LosingControl()
        {
            return false;
        }

        public virtual void SetDirection(Vector2 direction)
        {

        }

        public virtual void HitCharacter(Character character, DamageInfo info)
        {

        }

        /// <summary>
        /// 执行翻身逻辑用的
        /// </summary>
        public virtual void SwitchDirection()
        {

        }
        /// <summary>
        /// 持续维持在当前的Movement状态机中,其它状态不能打断
        /// </summary>
        /// <returns></returns>
        public virtual bool ForceMaintainControl()
        {
            return false;
        }

        public virtual bool ShouldSnapToGround
        {
            get
            {
                return true;
            }
        }
        public virtual int AnimationPriority
        {
            get
            {
                return 0;
            }
        }
        public virtual AnimationState AnimationState
        {
            get
            {
                return AnimationState.IDLE0;
            }
        }
    }

    public class MovementInfo
    {

        public MovementInfo(string name, string description)
        {
            this.Name = name;
            this.Description = description;
        }

        public string Name { get; protected set; }
        public string Description { get; protected set; }

    }

}
