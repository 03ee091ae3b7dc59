/*
 * A feet ray that carries an IMob reference. It casts one Physics2D ray from WorldPosition along
 * GetDirection rotated by the transform, over Length plus LookAhead, filtered by LayerMask. When
 * disabled it returns the shared empty hit, whose collider is null.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 没分配的尺子
    /// 特殊用途：继承了IRaycastColliderWithIMob
    /// </summary>
    public class NoAllocationSmartcast : NoAllocationRaycast, IRaycastColliderWithIMob
    {
        protected const float minFeetLength = .33f;
        protected IMob character;

        public IMob Mob {
            get => this.character;
            set => this.character = value;
        }

        /// <summary>
        /// Reads always return minFeetLength, whatever value was set, so a LookAhead of .1 gives a
        /// cast distance of .43.
        /// </summary>
        public override float Length
        { get => minFeetLength; set => length = value; }

        public override RaycastHit2D GetRaycastHit()
        {
            if (Disabled)
            {
                return EmptyRaycastHit;
            }
            var pos = (Vector3)WorldPosition;
            var direction = this.Transform.rotation * (Vector3)GetDirection();
            var distance = Length + LookAhead;

            return Physics2D.Raycast(pos, direction, distance, LayerMask);
        }
    }
}
