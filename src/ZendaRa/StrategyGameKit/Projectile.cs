/*
 * Base pooled projectile. It caches its Rigidbody2D, child SpriteRenderer and child Collider2D,
 * and exposes them with its owner and data. Launch, layer-mask and hit behaviour are left to
 * subclasses, and the base hit methods only disable the component.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;
using ZendaRa;


namespace ZendaRa.StrategyGameKit
{
    public class Projectile : PoolObject
    {
        /// <summary>
        /// Capacity of the hit buffers for subclasses.
        /// </summary>
        private const int MAX_HIT = 10;

        protected int targetGroundLayer;

        protected HashSet<int> targetHashSet;
        protected float duration;

        protected Rigidbody2D rgdbody2D;
        protected SpriteRenderer spriteRenderer;
        protected Character character;
        protected Collider2D collider2D;
        protected ProjectileData projectileData;

        protected RaycastHit2D[] raycastHit2DArray;
        protected string[] damageBoxArray;
        protected int layerMask;

        private int groundLayerId;
        private int defenceLayerId;

        private int currPassiveNum = 0;

        public Rigidbody2D Rigidbody2D { get { return rgdbody2D; } }
        public SpriteRenderer SpriteRenderer { get { return spriteRenderer; } }
        public Character Character { get { return character; } }
        public Collider2D Collider2D { get { return collider2D; } }
        public ProjectileData ProjectileData { get { return projectileData; } }

        /// <summary>
        /// Fetches each component only when it is not already assigned, so references set in the
        /// inspector are kept. A layerMask of -1 has every bit set, so it matches all layers until
        /// a subclass narrows it.
        /// </summary>
        public override void InitOnce()
        {
            base.InitOnce();
            if (this.rgdbody2D == null)
            {
                rgdbody2D = GetComponent<Rigidbody2D>();
            }

            if (this.spriteRenderer == null)
            {
                spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            }

            if (this.collider2D == null)
            {
                this.collider2D = GetComponentInChildren<Collider2D>();
            }

            layerMask = -1;
        }

        /// <summary>
        /// The base Init does nothing.
        /// </summary>
        public virtual void Init(ProjectileData projectileData, Character parent, Vector2 shootVector)
        {
        }

        /// <summary>
        /// Returns the object to the pool after the given number of seconds instead of destroying
        /// it.
        /// </summary>
        IEnumerator DestroySelf(float time)
        {
            yield return Yielders.GetWaitForSeconds(time);
            ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
        }

        protected virtual void SetLayerMask()
        {
        }

        /// <summary>
        /// The base version waits one frame and launches no boxes.
        /// </summary>
        protected virtual IEnumerator LaunchDamageBox(string[] damageBoxArray, Character target = null)
        {
            yield return null;
        }

        public virtual void HitGround()
        {
            enabled = false;
        }

        public virtual void HitOpponent(Transform parent)
        {
            enabled = false;
        }

        protected virtual void HitDefence(GameObject target)
        {
            enabled = false;
        }
    }
}
