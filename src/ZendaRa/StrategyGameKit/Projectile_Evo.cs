/*
 * Fires and runs one pooled 2D projectile for a character. CreateProjectile takes an object from
 * the pool by data id, places it at the owner's base position shifted by the configured offset,
 * and calls Init. Init builds the rigidbody, collider, effect and renderer tables on first use
 * only. Then, for every shot, it sets velocity, sorting order, physics layer and a removal timer.
 * Trigger contacts go through team and target-type filters in OnTriggerEnter2D. Ray projectiles
 * instead raycast once and feed their hits to OnTriggerEnter2D one per frame. Hits that pass the
 * filters reach ReadyLaunchDamageBox, and LaunchDamageBox then spawns each listed damage box in
 * turn. Per-shot state (the hit sets, isUsed, touchGround, CurrentPassCount) is reset by Init,
 * Remove and the pool-return paths, because the same object is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The pooled projectile component. Init must run before any other instance method, because the
    /// collections, the rigidbody and the renderer tables are only created inside InitOnlyOnce.
    /// </summary>
    public class Projectile_Evo : PoolObject
    {
        /// <summary>
        /// Attack id copied from ProjectileInfo in Init and passed on to the attack event and to
        /// every damage box this shot spawns.
        /// </summary>
        public string AttackDataId;

        #region 运行时变量

        /// <summary>
        /// OnTriggerEnter2D ignores every contact once this list holds passnumber or more entries.
        /// It is emptied by Remove, by ClearHashSet and by the NotPass branch of
        /// ReadyLaunchDamageBox.
        /// </summary>
        public List<int> TargetDamagedHashSet;
        /// <summary>
        /// Set to zero in Init. PassDetect compares it with passnumber to decide whether the
        /// projectile goes back to the pool.
        /// </summary>
        public int CurrentPassCount;

        [SerializeField]
        protected Character target;

        [SerializeField]
        protected ProjectileData projectileData;

        [SerializeField]
        protected bool isUsed;

        [SerializeField]
        protected HashSet<int> targetHashSet;   // 碰撞到的目标（用于只能碰撞一次的子弹检测）

        /// <summary>
        /// Parabola paths get this fixed lifetime, in seconds, as their Remove delay, instead of a
        /// time worked out from distance and speed.
        /// </summary>
        protected const float recycleDurationForParabola = 4f;   // 抛物线的子弹会通过ontrigger的形式被动回收
        /// <summary>
        /// Lifetime in seconds, used as the Invoke delay for Remove. For straight paths it is
        /// distance / speed: distance 10 at speed 20 gives 0.5 s.
        /// </summary>
        protected float duration;

        protected Rigidbody2D rigidbody2D;

        // 检测碰撞的box
        protected Character character;
        /// <summary>
        /// Set when a Player's projectile touches the Ground layer. While it is true, LateUpdate
        /// stops rotating the projectile. Init sets it back to false.
        /// </summary>
        protected bool touchGround;
        protected Vector3 characterPosition;

        /// <summary>
        /// Capacity of the reusable raycast buffer. RaycastNonAlloc cannot report more than this
        /// many hits for one ray.
        /// </summary>
        protected const int MAX_HIT = 31;
        protected RaycastHit2D[] raycastHit2DArray;
        /// <summary>
        /// Contact point of the ray hit being processed. RayOnTriggerEnter writes it before each
        /// OnTriggerEnter2D call so that ReadyLaunchDamageBox places ray damage boxes there.
        /// </summary>
        protected Vector2 collisionPosition;
        protected long bornTimeStamp;

        protected bool hasInitOnce;
        /// <summary>
        /// Sorting-order bounds read from CharacterLoader once. ChangeSortingOrder maps a
        /// non-negative particleLayerFactor into the range between them.
        /// </summary>
        protected int groundSortingOrderMax;
        protected int groundSortingOrderMin;

        [SerializeField]
        protected int2 currentSegment;   // 当前子弹是第几命中

        /// <summary>
        /// False when resourcePath is "-1". When true, the effect instance is child 0 of this
        /// transform, and the rotation code subtracts that child's local z angle.
        /// </summary>
        protected bool hasSpecialEffect;

        /// <summary>
        /// A single object reused for every damage box this projectile spawns. LaunchDamageBox
        /// clears and refills it before each CreateDamageBox call.
        /// </summary>
        protected DamageBoxInfo damageBoxInfo;
        protected Collider2D groundCollider2D;

        protected AttackEventArgs attackEventArgs;

        protected bool hasTrailRender;

        /// <summary>
        /// Set only for Square and Circle box types. It stays null for Ray projectiles, which is
        /// why Init checks it before enabling it.
        /// </summary>
        protected Collider2D collider2D;

        /// <summary>
        /// Renderers of the damage-box effect and their original orders, captured in PreDealSE.
        /// Init re-bases them above the owner's skeleton.
        /// </summary>
        private ParticleSystemRenderer[] particleSystemRenderer;
        private int[] particleSystemRendererInitSortingOrder;
        private SpriteRenderer[] spriteRenderer;
        private int[] spriteRendererInitSortingOrder;
        /// <summary>
        /// The lowest original order among those effect renderers. It anchors the relative offsets,
        /// so the lowest one lands exactly one above the owner.
        /// </summary>
        private int minSortingOrder;

        #endregion

        #region 变量缓存

        /// <summary>
        /// Static scratch shared by every projectile. CreateProjectile overwrites them on each
        /// call, and Init sets the physics layer through projectileObject, which is the object
        /// CreateProjectile just fetched.
        /// </summary>
        static StringBuilder sb;
        static GameObject projectileObject;
        static Projectile_Evo projectile;
        /// <summary>
        /// Per-instance scratch reused across calls to avoid allocation. The ray path fills
        /// sortHitArray and hitCharacter, and OnTriggerEnter2D reuses colliderCharacter.
        /// </summary>
        Character colliderCharacter;
        Vector2 vec2;
        Vector2 direction;
        int hitCount;
        List<RaycastHit2D> sortHitArray;
        HashSet<Character> hitCharacter;
        Character hitCharacterCache;

        protected HitEventArgs hitEventArgs;
        protected Vector3 targetPosition;

        /// <summary>
        /// Pairs a sprite renderer with the sorting order it had before any shot changed it, so
        /// ChangeSortingOrder always offsets from the original value and never from a previously
        /// shifted one.
        /// </summary>
        private class SpriteRendererConfig
        {
            public SpriteRenderer SpriteRenderer;
            public int InitSortingOrder;
        }

        private class ParticleSystemRendererConfig
        {
            public ParticleSystemRenderer ParticleSystemRenderer;
            public int InitSortingOrder;
        }

        /// <summary>
        /// Filled once by GetAllSpriteRendererAndParticleRenderer from every renderer under the
        /// projectile, including the effect instantiated before it.
        /// </summary>
        SpriteRendererConfig[] spriteRendererConfig;
        ParticleSystemRendererConfig[] particleSystemRendererConfig;

        /// <summary>
        /// Working fields for LaunchDamageBox. They live on the instance, so coroutines running at
        /// the same time on this projectile write the same fields.
        /// </summary>
        string[] damageBoxArray;
        string damageBoxId;
        Dictionary<string, DamageBoxData> damageBoxDataArray;
        DamageBoxData damageBoxData;
        int damageBoxArrayLength;
        #endregion

        public Rigidbody2D Rigidbody2D
        {
            get
            {
                return rigidbody2D;
            }
        }

        public Character Character
        {
            get
            {
                return character;
            }
        }

        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }

        /// <summary>
        /// Resets the target and both hit sets on every active projectile found in the scene.
        /// FindObjectsOfType skips inactive objects, so projectiles sitting in the pool are
        /// untouched.
        /// </summary>
        public static void Clear()
        {
            Projectile_Evo[] results = GameObject.FindObjectsOfType<Projectile_Evo>();
            for (int i = 0; i < results.Length; i++)
            {
                results[i].target = null;
                results[i].targetHashSet.Clear();
                results[i].TargetDamagedHashSet.Clear();
            }
        }

        /// <summary>
        /// One-time setup for a pooled object, called from Init after character and projectileData
        /// are assigned, because it reads both. Everything set here carries over to later shots,
        /// including the collider size and the effect's local offset.
        /// </summary>
        void InitOnlyOnce()
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
            damageBoxInfo = new DamageBoxInfo();

            // Reuses a Rigidbody2D already on the prefab, and adds one only when none exists.
            if (rigidbody2D == null)
            {
                rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
            }

            targetHashSet = new HashSet<int>();
            TargetDamagedHashSet = new List<int>();
            attackEventArgs = new AttackEventArgs();

            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            sortHitArray = new List<RaycastHit2D>(7);
            hitCharacter = new HashSet<Character>();

            hitEventArgs = new HitEventArgs();

            // 初始化子弹的通用碰撞体
            if (projectileData.boxType == BoxType.Ray)
            {
                // Ray projectiles never move: they raycast once in Init. A static body keeps
                // physics from driving them. Every other type is dynamic, so the velocity set in
                // Init moves it.
                rigidbody2D.bodyType = RigidbodyType2D.Static;
            }
            else
            {
                rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            }

            // Gravity is switched off, so all motion comes from the velocity Init assigns.
            rigidbody2D.gravityScale = 0;

            if (projectileData.resourcePath.Equals("-1"))
            {
                hasSpecialEffect = false;
            }
            else
            {
                hasSpecialEffect = true;
            }

            if (hasSpecialEffect)
            {
                // Resources.Load returns null for a missing prefab, and Instantiate then throws.
                // The catch turns this into a warning, and the projectile carries on without an
                // effect.
                GameObject projectileResource = Resources.Load("Particle/Prefab/" + projectileData.resourcePath) as GameObject;
                try
                {
                    Instantiate(projectileResource, this.transform);   // 只初始化一次特效,特效在Instance下的第0个
                }
                catch (Exception ex)
                {
                    Debugx.LogWarning("飞行器特效填了但是找不到      --   " + projectileData.resourcePath + "        Message" + ex.Message);
                }

                // Places every child at particleOffset. When the owner faces left (FacingDirection
                // -1), the offset is mirrored through OverturnAxis(Axis.Y). This runs only on
                // first init, so it uses the facing of the first owner.
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    if (character.FacingDirection == -1)
                    {
                        this.transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3(0F).OverturnAxis(Axis.Y);
                    }
                    else
                    {
                        this.transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3(0F);
                    }
                }
            }

            // Records whether any TrailRenderer exists under the projectile. The pool-return calls
            // pass the opposite of this flag.
            hasTrailRender = GetComponentsInChildren<TrailRenderer>().Length == 0 ? false : true;

            groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
            groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;

            // Must run after the effect is instantiated, so that the effect's renderers are
            // captured with their original orders.
            GetAllSpriteRendererAndParticleRenderer();
            SetAllSpriteRendererAndParticleRendererSortingLayer();

            switch (projectileData.boxType)
            {
                case BoxType.Square:
                    {
                        BoxCollider2D boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
                        if (boxCollider2D == null)
                        {
                            boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
                        }

                        // Square uses the full projectileBoxSize. Circle uses only its x as the
                        // radius. Both are triggers, so contacts arrive through OnTriggerEnter2D
                        // instead of as physical collisions.
                        boxCollider2D.size = projectileData.projectileBoxSize;
                        boxCollider2D.isTrigger = true;
                        rigidbody2D.mass = 1;
                        boxCollider2D.offset = Vector2.zero;
                        collider2D = boxCollider2D;
                    }
                    break;

                case BoxType.Circle:
                    {
                        CircleCollider2D circle = gameObject.GetComponent<CircleCollider2D>();
                        if (circle == null)
                        {
                            circle = gameObject.AddComponent<CircleCollider2D>();
                        }

                        circle.radius = projectileData.projectileBoxSize.x;
                        circle.isTrigger = true;
                        rigidbody2D.mass = 1;
                        circle.offset = Vector2.zero;
                        collider2D = circle;
                    }
                    break;
            }

            // Captures the damage-box effect's renderer orders once. This only does something when
            // damageBoxInfo carries an effect object at this point.
            PreDealSE();
        }

        /// <summary>
        /// Prepares one shot on a pooled object. It assigns the per-shot fields, builds the object
        /// on first use, picks the velocity for the path type, sets the physics layer, rendering
        /// order and sound, handles ray hits, raises the attack event and arms the Remove timer.
        /// Call it only after the object has been fetched, as CreateProjectile does.
        /// </summary>
        public virtual void Init(ProjectileData projectileData, Character parent, ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
        {
            this.character = parent;
            this.projectileData = projectileData;
            this.targetPosition = projectileInfo.targetPosition;

            this.target = projectileInfo.target;
            this.characterPosition = parent.transform.position;
            this.AttackDataId = projectileInfo.AttackId;
            this.currentSegment = projectileInfo.orderInTeam;
            this.bornTimeStamp = DateTime.Now.Ticks;
            this.isUsed = false;
            this.CurrentPassCount = 0;

            // hasInitOnce is set after InitOnlyOnce returns, so a throw during setup makes the
            // next Init try the setup again.
            if (!hasInitOnce)
            {
                InitOnlyOnce();
                hasInitOnce = true;
            }

            if (collider2D != null)
            {
                collider2D.enabled = true;
            }

            targetHashSet.Clear();

            // Happens before the path switch. The rotation code further down changes the transform
            // only, not the sorting order.
            ChangeSortingOrder(parent, projectileData.particleLayerFactor);

            switch (projectileData.pathType)
            {
                case PathType.StraightLine_AimTarget:
                    {
                        // Straight aimed shots live exactly long enough to travel
                        // projectileData.distance.
                        duration = projectileData.distance / projectileData.speed;
                        vec2 = Vector2.zero;

                        if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                        {
                            if (target != null)
                            {
                                if (target.CurrentMovement is GroundMovement)
                                {
                                    // Leads a target that is on the ground. Example: target x 5,
                                    // facing 1, velocity.x 3 gives an aim x of 5 + 1*3*0.2 = 5.6,
                                    // with y taken from the target's feet.
                                    targetPosition = new Vector3(targetPosition.x + target.FacingDirection * target.CurrentVelocity.x * 0.2f, target.transform.position.y, 0);
                                }
                                else
                                {
                                    targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                                }
                            }
                            else
                            {
                                // With no target, a non-damaging pass aims one unit below the
                                // given point.
                                targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                            }
                        }

                        // Without a target, or for NoDamagePass, the aim is the worked-out
                        // targetPosition. Otherwise the aim is the target's "AimPoint". The degree
                        // always comes from the owner's "AttackBasePoint", while the velocity
                        // direction is measured from the projectile's own position.
                        if (target == null)
                        {
                            GameDataUtil.ChangeDegreeAndRotation(character.PointController.GetPoint("AttackBasePoint", true).position, targetPosition, ref projectileData);
                            vec2 = (targetPosition - transform.position).ToVector2();
                        }
                        else
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                GameDataUtil.ChangeDegreeAndRotation(character.PointController.GetPoint("AttackBasePoint", true).position, targetPosition, ref projectileData);
                                vec2 = (targetPosition - transform.position).ToVector2();
                            }
                            else
                            {
                                GameDataUtil.ChangeDegreeAndRotation(character.PointController.GetPoint("AttackBasePoint", true).position, target.PointController.GetPoint("AimPoint", true).position, ref projectileData);
                                vec2 = (target.PointController.GetPoint("AimPoint", true).position - transform.position).ToVector2();
                            }
                        }

                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
                        // Only the direction of vec2 matters. Normalising it makes the speed
                        // projectileData.speed whatever the distance to the target.
                        rigidbody2D.velocity = vec2.normalized * projectileData.speed;  // 重定向子弹
                    }
                    break;

                case PathType.Parabola_AimTarget:
                    {
                        duration = recycleDurationForParabola;

                        if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                        {
                            if (target != null)
                            {
                                targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                            }
                            else
                            {
                                targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                            }
                        }

                        if (target == null)
                        {
                            // ChangeSpeedAndDegree rewrites speed and degree in projectileData
                            // through ref, and the velocity below is built from those values. In
                            // the aimed branches vec2 is only used on the no-target path.
                            GameDataUtil.ChangeSpeedAndDegree(transform.position, targetPosition, ref projectileData, 0.2f);
                            vec2 = (targetPosition - transform.position).ToVector2();
                        }
                        else
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                GameDataUtil.ChangeSpeedAndDegree(transform.position, target.transform.position, ref projectileData, 0.2f);
                            }
                            else
                            {
                                GameDataUtil.ChangeSpeedAndDegree(transform.position, target.PointController.GetPoint("AimPoint", true).position, ref projectileData, 0.2f);
                            }
                        }

                        // 抛物线的速度往前
                        rigidbody2D.velocity = new Vector2(character.FacingDirection * projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                                                            character.FacingDirection * projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    break;

                case PathType.StraightLine_NoTarget:
                    {
                        duration = projectileData.distance / projectileData.speed;

                        // Mirrors the configured angle by facing. Ray projectiles get no velocity
                        // here, because their hit is done by the raycast further down.
                        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree * character.FacingDirection));

                        if (projectileData.boxType != BoxType.Ray)
                        {
                            // Only x takes the facing sign in this branch. Speed 10, degree 30,
                            // facing -1 gives (-8.66, 5).
                            rigidbody2D.velocity = new Vector2(parent.FacingDirection * projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180), projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                        }
                    }
                    break;

                case PathType.Parabola_NoTarget:
                    {
                        duration = recycleDurationForParabola;

                        if (projectileData.boxType != BoxType.Ray)
                        {
                            rigidbody2D.velocity = new Vector2(character.FacingDirection * projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180), character.FacingDirection * projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                        }
                    }
                    break;
            }

            // Chooses the physics layer from attackTeamType. The ifs run in order, so a later
            // match overwrites an earlier one. Example for a Player: ToAllOpponent with ToSelf
            // first gives PlayerProjectile, then ToSelf turns it into OpponentProjectile. Having
            // both ToAllOpponent and ToAllTeammate always ends on AllProjectile. With no matching
            // bit, the layer stays as it was.
            if (character.TeamType == TeamType.Player)
            {
                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0))
                {
                    projectileObject.layer = Layer.PlayerProjectile;
                }

                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0))
                {
                    projectileObject.layer = Layer.OpponentProjectile;
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileObject.layer = Layer.OpponentProjectile;
                }

                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0))
                {
                    projectileObject.layer = Layer.AllProjectile;
                }
            }
            else if (character.TeamType == TeamType.Opponent)
            {
                // The same table as the Player branch with PlayerProjectile and OpponentProjectile
                // swapped, because for an Opponent owner the sides are reversed.
                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0))
                {
                    projectileObject.layer = Layer.OpponentProjectile;
                }

                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0))
                {
                    projectileObject.layer = Layer.PlayerProjectile;
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileObject.layer = Layer.PlayerProjectile;
                }

                if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0) && ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0))
                {
                    projectileObject.layer = Layer.AllProjectile;
                }
            }

            // Initial facing along the velocity. When there is an effect, the effect's own local z
            // rotation is subtracted so that the visible effect lines up with the motion.
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                if (hasSpecialEffect)
                {
                    // 0代表特效在0下面
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, rigidbody2D.velocity.ChangeToDegree() - transform.GetChild(0).localRotation.eulerAngles.z));
                }
                else
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, rigidbody2D.velocity.ChangeToDegree()));
                }
            }

            touchGround = false;

            if (projectileData.groundRemain)
            {
                ShowAllParticle();
            }

            if (!projectileData.toneId.Equals("-1"))
            {
                AudioManager.Instance.PlayTone(projectileData.toneId);
            }

            // Re-bases the damage-box effect renderers above the owner. Example: original orders 3
            // and 5 (minimum 3) with skeleton order 10 become 11 and 13.
            if (parent != null)
            {
                if (particleSystemRenderer != null)
                {
                    for (int i = 0; i < particleSystemRenderer.Length; i++)
                    {
                        particleSystemRenderer[i].sortingOrder = character.SkeletonController.SortingOrder + 1 + (particleSystemRendererInitSortingOrder[i] - minSortingOrder);
                    }
                }

                if (spriteRenderer != null)
                {
                    for (int i = 0; i < spriteRenderer.Length; i++)
                    {
                        spriteRenderer[i].sortingOrder = character.SkeletonController.SortingOrder + 1 + (spriteRendererInitSortingOrder[i] - minSortingOrder);
                    }
                }
            }

            if (projectileData.boxType == BoxType.Ray)
            {
                // A ray points along degree, with x mirrored when the owner faces left, and runs
                // from "AimLineStartPoint" plus projectileOffset for projectileBoxSize.x units.
                direction = GameDataUtil.DegreeToDirection(projectileData.degree);

                // 如果是角色面相左边
                if (character.FacingDirection == -1)
                {
                    // 对方向x值取反
                    direction = direction.OverturnAxis(Axis.X);
                }

                transform.rotation = Quaternion.Euler(new Vector3(0, 0, direction.ChangeToDegree()));
                hitCount = Physics2D.RaycastNonAlloc(character.PointController.GetPoint("AimLineStartPoint", true).position.ToVector2() + projectileData.projectileOffset, direction, raycastHit2DArray, projectileData.projectileBoxSize.x);

                sortHitArray.Clear();
                hitCharacter.Clear();

                // Keeps one hit per character, the first one the buffer returns. Hits whose
                // collider has no character are dropped.
                for (int i = 0; i < hitCount; i++)
                {
                    hitCharacterCache = raycastHit2DArray[i].GetCharacter();
                    if (hitCharacterCache != null && !hitCharacter.Contains(hitCharacterCache))
                    {
                        hitCharacter.Add(hitCharacterCache);
                        sortHitArray.Add(raycastHit2DArray[i]);
                    }
                }

                // 回收子弹要一帧
                StartCoroutine(RayOnTriggerEnter());
            }

            // Listeners receive this projectile in the event arguments. attackEventArgs is a
            // single reused instance, cleared before it is filled.
            if (AttackEvent != null)
            {
                attackEventArgs.Clear();
                attackEventArgs.attackId = this.AttackDataId;
                attackEventArgs.currentSegment = this.currentSegment;
                attackEventArgs.projectile = this;

                AttackEvent(this, attackEventArgs);
            }

            // CancelInvoke removes a Remove timer still pending from an earlier use of this pooled
            // object before the new one is set. Ray projectiles are removed by RayOnTriggerEnter
            // instead.
            if (projectileData.boxType != BoxType.Ray)
            {
                // 对于非射线的子弹均需要在时限之后回收
                CancelInvoke("Remove");
                // 制定子弹发射出去的时间
                Invoke("Remove", duration);
            }

            // Empties TargetDamagedHashSet now, so the passnumber check in OnTriggerEnter2D starts
            // from zero for this shot.
            ClearHashSet();
        }

        /// <summary>
        /// Replays the ray hits as trigger contacts, one per frame, then removes the projectile.
        /// collisionPosition is set before each call so that damage boxes appear at the ray contact
        /// point.
        /// </summary>
        IEnumerator RayOnTriggerEnter()
        {
            {
                int i = 0;
                while (i < sortHitArray.Count)
                {
                    collisionPosition = sortHitArray[i].point;
                    OnTriggerEnter2D(sortHitArray[i].collider);

                    yield return null;

                    ++i;
                }
            }

            // 若没有射线的黄色检测模块接触到任何物体就必须等待一帧，一遍可以检测到红色的可破坏块
            if (sortHitArray.Count == 0)
            {
                // With no character hit, it still waits one frame before Remove, so the ray
                // projectile exists for at least one frame.
                yield return null;
            }

            Remove();
        }

        protected void HideAllParticle()
        {
            // Toggles the children of child 0's first child. The childCount check stops the loop
            // at once when there is no child.
            for (int i = 0; transform.childCount > 0 && i < transform.GetChild(0).GetChild(0).childCount; i++)
            {
                transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
        }

        protected void ShowAllParticle()
        {
            for (int i = 0; transform.childCount > 0 && i < transform.GetChild(0).GetChild(0).childCount; i++)
            {
                transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Handles one contact. The Ground layer is checked first. Then, in order: the character
        /// lookup, a reused non-passing projectile, an already-seen character, OnHit, the team
        /// filters and the target-type filters. Only a contact that passes every check sets isUsed
        /// and launches the damage boxes.
        /// </summary>
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            // Once passnumber damaged entries are recorded, every later contact is ignored. A
            // passnumber of 0 ignores all contacts.
            if (TargetDamagedHashSet.Count >= projectileData.passnumber)
            {
                return;
            }

            //-- 子弹碰撞到地面处理
            if (collider.gameObject.layer == Layer.Ground)
            {
                //-- 子弹碰撞地面击发，只执行一次
                touchGround = true;
                // Only projectiles fired by a Player react to the ground here. They fire their
                // damage boxes at once and return to the pool. Other owners fall through to the
                // character lookup.
                if (character is Player)
                {
                    ReadyLaunchDamageBox(collider);

                    if (!isPooled)
                    {
                        if (hasTrailRender)
                        {
                            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
                        }
                        else
                        {
                            ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                        }

                        // The damaged list is cleared one frame later, through Invoke.
                        Invoke("ClearHashSet", Time.deltaTime);
                    }

                    targetHashSet.Clear();
                    return;
                }


            }

            // 继续检测，是否碰上opponent
            colliderCharacter = collider.GetCharacter();
            if (colliderCharacter == null)
            {
                return;
            }

            // 如果已经被使用了而且不是穿过型的
            if (isUsed && projectileData.passThroughType != PassThroughType.DamagePass)
            {
                return;
            }

            // 如果集合中包含了 collider 的所属角色就不执行了
            int collidedCharcterInstanceId = collider.GetCharacter().InstanceId;
            // The InstanceId check comes before OnHit, so each character gets at most one OnHit
            // call per shot.
            if (targetHashSet.Contains(collidedCharcterInstanceId))
            {
                return;
            }
            else
            {
                targetHashSet.Add(collidedCharcterInstanceId);
            }

            hitEventArgs.Collider2D = collider;
            hitEventArgs.Projectile_Evo = this;
            // OnHit runs for every new character before the team and target-type filters, so
            // characters that then take no damage still receive it.
            colliderCharacter.OnHit(hitEventArgs);

            // 子弹只会攻击自己
            if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
            {
                if (colliderCharacter != character)
                {
                    return;
                }
            }

            // Without ToAllOpponent, characters from other teams are rejected. Without
            // ToAllTeammate, characters on the owner's team are rejected.
            if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0)
            {
                if (colliderCharacter.TeamType != character.TeamType)
                {
                    return;
                }
            }

            if ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
            {
                if (colliderCharacter.TeamType == character.TeamType)
                {
                    return;
                }
            }

            // 判断目标
            // attackTargetType 这个保留字段意义不明，应该和 Ground Sky Building 有关
            if ((projectileData.attackTargetType & AttackTargetType.ToGround) == 0)
            {
                if (colliderCharacter.CharacterData.selfType == CharacterType.Ground)
                {
                    return;
                }
            }

            if ((projectileData.attackTargetType & AttackTargetType.ToSky) == 0)
            {
                if (colliderCharacter.CharacterData.selfType == CharacterType.Sky)
                {
                    return;
                }
            }

            if ((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0)
            {
                if (colliderCharacter.CharacterData.selfType == CharacterType.Ceiling)
                {
                    return;
                }
            }

            // Marks the shot as used, so a non-passing projectile ignores any later contacts.
            isUsed = true;

            ReadyLaunchDamageBox(collider);
        }

        /// <summary>
        /// 获取子弹上所有的SpriteRenderer和ParticleSystemRenderer并记录其初始sortingOrder
        /// </summary>
        private void GetAllSpriteRendererAndParticleRenderer()
        {
            SpriteRenderer[] sprs = GetComponentsInChildren<SpriteRenderer>();
            spriteRendererConfig = new SpriteRendererConfig[sprs.Length];

            ParticleSystemRenderer[] psrs = GetComponentsInChildren<ParticleSystemRenderer>();
            particleSystemRendererConfig = new ParticleSystemRendererConfig[psrs.Length];

            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i] = new SpriteRendererConfig();
                spriteRendererConfig[i].SpriteRenderer = sprs[i];
                spriteRendererConfig[i].InitSortingOrder = sprs[i].sortingOrder;
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i] = new ParticleSystemRendererConfig();
                particleSystemRendererConfig[i].ParticleSystemRenderer = psrs[i];
                particleSystemRendererConfig[i].InitSortingOrder = psrs[i].sortingOrder;
            }
        }

        /// <summary>
        /// 一次性设置所有的SpriteRenderer的sortinglayer为charcater
        /// </summary>
        private void SetAllSpriteRendererAndParticleRendererSortingLayer()
        {
            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i].SpriteRenderer.sortingLayerName = "Character";
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i].ParticleSystemRenderer.sortingLayerName = "Character";
            }
        }

        /// <summary>
        /// 更改子弹的sortingOrder与角色匹配
        /// </summary>
        /// <param name="character"></param>
        private void ChangeSortingOrder(Character character, float sortingFactor)
        {
            int bulletSortingBaseFactor;

            if (sortingFactor < 0)
            {
                bulletSortingBaseFactor = character.SkeletonController.SortingOrder + 1;
            }
            else
            {
                bulletSortingBaseFactor = (int)(groundSortingOrderMin + (sortingFactor - 0.9f) / 3.1999998f * (groundSortingOrderMax - groundSortingOrderMin));
            }

            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i].SpriteRenderer.sortingOrder = spriteRendererConfig[i].InitSortingOrder + bulletSortingBaseFactor;
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i].ParticleSystemRenderer.sortingOrder = particleSystemRendererConfig[i].InitSortingOrder + bulletSortingBaseFactor;
            }
        }

        /// <summary>
        /// 记录伤害盒特效的初始sortingOrder及其最小值
        /// </summary>
        private void PreDealSE()
        {
            if (damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                particleSystemRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();
                particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];

                int count = 0;
                foreach (ParticleSystemRenderer renderer in particleSystemRenderer)
                {
                    particleSystemRendererInitSortingOrder[count++] = renderer.sortingOrder;
                }

                spriteRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();
                spriteRendererInitSortingOrder = new int[spriteRenderer.Length];

                count = 0;
                foreach (SpriteRenderer renderer in spriteRenderer)
                {
                    spriteRendererInitSortingOrder[count++] = renderer.sortingOrder;
                }

                // Starts from int.MaxValue, so any recorded order replaces it.
                minSortingOrder = int.MaxValue;

                for (int i = 0; i < particleSystemRendererInitSortingOrder.Length; i++)
                {
                    if (particleSystemRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = particleSystemRendererInitSortingOrder[i];
                    }
                }

                for (int i = 0; i < spriteRendererInitSortingOrder.Length; i++)
                {
                    if (spriteRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = spriteRendererInitSortingOrder[i];
                    }
                }
            }
        }

        /// <summary>
        /// Splits damageBoxs on '|' and starts LaunchDamageBox. A ray uses the raycast contact
        /// point, and any other type uses its current position. NotPass then returns the object to
        /// the pool and clears both hit sets. DamagePass keeps flying. NoDamagePass matches neither
        /// case, so nothing happens.
        /// </summary>
        protected virtual void ReadyLaunchDamageBox(Collider2D collider)
        {
            damageBoxArray = projectileData.damageBoxs.Split('|');

            switch (projectileData.passThroughType)
            {
                case PassThroughType.NotPass:
                    {
                        if (projectileData.boxType == BoxType.Ray)
                        {
                            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, collisionPosition));
                        }
                        else
                        {
                            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, transform.position));
                        }

                        // 特效回收
                        if (hasTrailRender)
                        {
                            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
                        }
                        else
                        {
                            ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                        }

                        targetHashSet.Clear();
                        TargetDamagedHashSet.Clear();
                    }
                    break;

                case PassThroughType.DamagePass:
                    {
                        if (projectileData.boxType == BoxType.Ray)
                        {
                            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, collisionPosition));
                        }
                        else
                        {
                            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, transform.position));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs after physics each frame while the projectile has not touched ground. WithVelocity
        /// turns the body to face its velocity. Random spins about z by Time.deltaTime degrees each
        /// frame, which is one degree per second.
        /// </summary>
        private void LateUpdate()
        {
            if (!touchGround)
            {
                if (projectileData.rotateType == RotateType.WithVelocity)
                {
                    if (hasSpecialEffect)
                    {
                        rigidbody2D.rotation = rigidbody2D.velocity.ChangeToDegree() - transform.GetChild(0).localRotation.eulerAngles.z;
                    }
                    else
                    {
                        rigidbody2D.rotation = rigidbody2D.velocity.ChangeToDegree();
                    }
                }
                else if (projectileData.rotateType == RotateType.Random)
                {
                    // 随机旋转
                    transform.Rotate(-Vector3.forward * Time.deltaTime, Space.Self);
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// 子弹销毁的方式
        /// 1.android平台下不能够调用释放，会导致闪退。暂时只回收不释放
        /// </summary>
        public virtual void Remove()
        {
            if (!isPooled)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject, !hasTrailRender);
            }

            targetHashSet.Clear();
            TargetDamagedHashSet.Clear();
            StopAllCoroutines();
        }

        /// <summary>
        /// The target of the delayed Invoke calls. It clears only the damaged list, not
        /// targetHashSet.
        /// </summary>
        private void ClearHashSet()
        {
            TargetDamagedHashSet.Clear();
        }

        // 我们不使用预发子弹，我们使用资源池来对子弹进行重复利用
        public static void CreateProjectile(ProjectileData projectileData, Character character, ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
        {
            if (sb == null)
            {
                sb = new StringBuilder();
                sb.Append("Prefab/Projectile/");
            }

            // Keeps the 18-character "Prefab/Projectile/" prefix and replaces only the id after
            // it, so one StringBuilder builds every path.
            sb.Remove(18, sb.Length - 18);
            sb.Append(projectileData.Id);

            switch (projectileData.passThroughType)
            {
                case PassThroughType.DamagePass:
                case PassThroughType.NotPass:
                    projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_DamagePass), true);
                    break;

                case PassThroughType.NoDamagePass:
                    projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_NoDamagePass), true);
                    break;
            }

            // 在创建各种子弹地点前事先生成子弹的出发角度和方向，这样方便计算子弹的出发位置
            GameDataUtil.ChangeDegreeAndRotation(Vector3.zero, projectileInfo.direction.ToVector3(0), ref projectileData);

            // 计算子弹的出发位置，考虑到子弹的偏转角度
            // offset的斜边距离
            float offsetLength = Mathf.Sqrt(projectileData.projectileOffset.x * projectileData.projectileOffset.x + projectileData.projectileOffset.y * projectileData.projectileOffset.y) * Mathf.Cos(projectileData.degree * Mathf.PI / 180 + Mathf.Atan(projectileData.projectileOffset.y / (projectileData.projectileOffset.x + float.Epsilon)));
            // orthogonal vertical
            float orthogonalVertical = offsetLength * Mathf.Tan(projectileData.degree * Mathf.PI / 180 + Mathf.Atan(projectileData.projectileOffset.y / (projectileData.projectileOffset.x + float.Epsilon)));

            projectileObject.transform.position = projectileInfo.basePosition + new Vector3(offsetLength * character.FacingDirection, orthogonalVertical, 0);

            projectile = projectileObject.GetComponent<Projectile_Evo>();
            projectile.Init(projectileData, character, projectileInfo, AttackEvent);
        }

        /// <summary>
        /// Spawns each damage box listed in damageBoxArray in order, waiting each box's delayTime
        /// first. Entries of "-1" are skipped but keep their index, so "a|-1|b" gives orders (1,3)
        /// and (3,3). An id missing from damageBoxDataDictionary makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        protected virtual IEnumerator LaunchDamageBox(string[] damageBoxArray, string attackDataId, Collider2D collider, Vector3 collisionPosition)
        {
            damageBoxArrayLength = damageBoxArray.Length;
            for (int i = 0; i < damageBoxArrayLength; i++)
            {
                if (damageBoxArray[i].Equals("-1"))
                {
                    continue;//增加判断，如果是-1则表示没有攻击盒子
                }

                damageBoxId = damageBoxArray[i];
                damageBoxDataArray = GameData.Instance.damageBoxDataDictionary;
                damageBoxData = damageBoxDataArray[damageBoxId];

                if (damageBoxData.delayTime > 0)
                {
                    yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
                }

                // When the owner is dying, StopAllCoroutines ends this coroutine at the yield that
                // follows, so no further box is spawned.
                if (character.CurrentMovement is DeathMovement)
                {
                    // 角色死亡了，啥也不干
                    StopAllCoroutines();
                    yield return null;
                }

                damageBoxInfo.Clear();
                damageBoxInfo.ParentProjectile = this;
                damageBoxInfo.AttackId = attackDataId;
                damageBoxInfo.Collider2D = collider;
                // The box takes the projectile's current z rotation, read when the box spawns,
                // after any delay.
                damageBoxInfo.angle = transform.rotation.eulerAngles.z;
                damageBoxInfo.orderInTeam = new int2(i + 1, damageBoxArrayLength);
                damageBoxInfo.CollisionPosition = collisionPosition;

                DamageBox_Warrior.CreateDamageBox(damageBoxData, character, damageBoxInfo);
            }
        }

        /// <summary>
        /// Returns the projectile to the pool once CurrentPassCount reaches passnumber. The damaged
        /// list is cleared two frames later through Invoke. Below that count it does nothing, and
        /// it does not change CurrentPassCount itself.
        /// </summary>
        public void PassDetect()
        {
            // 当碰撞到的角色小于最大碰撞数时啥也不干
            if (CurrentPassCount >= projectileData.passnumber)
            {
                if (!isPooled)
                {
                    ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                    Invoke("ClearHashSet", Time.deltaTime * 2);
                }

                targetHashSet.Clear();
                return;
            }
        }
    }
}
