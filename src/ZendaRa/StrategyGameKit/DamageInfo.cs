/*
 * Describes one hit: damage box, causer velocity, projectile data, collider and hurt part or bone
 * names. Both constructors set the damage box, and Clear resets fields so an instance can be
 * reused.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfo
    {
        private DamageBox_Warrior damageBox;
        public DamageInfo(DamageBox_Warrior damageBox, Vector3 causerVelocity,ProjectileData projectileData)
        {
            this.damageBox = damageBox;
            // The Vector3 velocity is stored through a Vector2 property, so Unity's implicit
            // conversion drops z; e.g. (3, 4, 5) is kept as (3, 4).
            this.damageCauserVelocity = causerVelocity;
            this.ProjectileData = projectileData;
        }

        public DamageInfo(DamageBox_Warrior damageBox)
        {
            this.damageBox = damageBox;
        }

        public DamageBox_Warrior DamageBox { get => damageBox; set => damageBox = value; }
        public virtual string HurtPart { get; set; }
        public virtual string BoneName { get; set; }

        public virtual Collider2D Collider2D { get; set; }
        public virtual ProjectileData ProjectileData { get; set; }

        public virtual Vector2 damageCauserVelocity { get; set; }

        public void Clear()
        {
            damageBox= default;
            HurtPart= string.Empty;
            BoneName = default;
            ProjectileData = default;
            damageCauserVelocity = Vector2.zero;
        }
    }
}
