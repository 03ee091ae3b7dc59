/*
 * A pooled damage area that is spawned by a static CreateDamageBox call. Each frame it overlaps a
 * box or circle, filters the characters it hits by team, body type and tag, and deals damage
 * through their hurt boxes. CreateDamageBox builds the pool path and places the object. It then
 * creates the visual effect, storing it in the DamageBoxInfo, and only after that calls Init,
 * because Init collects that effect's renderers and starts the timed Remove coroutine that returns
 * the box to the pool. A character is processed at most once per box life through targetHashSet,
 * and damaged at most once per projectile through the projectile's TargetDamagedHashSet.
 * Single-target boxes damage only the nearest, top-drawn target, while other boxes damage every
 * kept target in order of distance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Spine.Unity;
using UnityEngine;
using ZendaRa;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace ZendaRa.StrategyGameKit
{
    public class DamageBox_Warrior : PoolObject, ISpecialEffectSelector
    {
        /// <summary>
        /// Overwritten in Init with damageBoxInfo.AttackId.
        /// </summary>
        [Header("技能ID")]public string AttackDataId;
        
        public DamageBoxData DamageBoxData { get { return this.damageBoxData; } }

        [Header("爆炸盒")]
        [SerializeField] protected DamageBoxData damageBoxData;

        /// <summary>
        /// Raised by OnDamage, with the damaged character as sender and null event args, once for
        /// each target that is actually damaged.
        /// </summary>
        public event EventHandler<DamageInfoEventArgs> DamageEvent;
        
        [Header("对应的飞行器")]
        [SerializeField] protected Projectile_Evo parentProjectile;

        [Header("爆炸盒的主人")]
        [SerializeField] protected Character character;

        public Character Character { get { return this.character; } }

        /// <summary>
        /// InstanceIds of characters this box has already processed. It is emptied when Remove
        /// finishes or by the static Clear, so a character is handled at most once per box life.
        /// </summary>
        protected HashSet<int> targetHashSet;
        /// <summary>
        /// Shared buffer for cast results. Update also packs the kept hits into its front.
        /// </summary>
        protected RaycastHit2D[] raycastHit2DArray;
        protected CharacterHurtBox[] targetCharacterHurtBoxArray;
        private CharacterHurtBox temp;

        protected float duration;

        /// <summary>
        /// Size of every hit buffer. NonAlloc casts fill at most the array length, so hits beyond
        /// 31 in one frame are not reported.
        /// </summary>
        private const int MAX_HIT = 31;

        private DamageInfoEventArgs damageInfoEventArgs;
        
        private ParticleSystemRenderer[] particleSystemRenderer;
        private int[] particleSystemRendererInitSortingOrder;

        private SpriteRenderer[] spriteRenderer;

        private int[] spriteRendererInitSortingOrder;

        /// <summary>
        /// Lowest starting sorting order across the effect's particle and sprite renderers. It is
        /// subtracted so that each renderer keeps its offset above the lowest one.
        /// </summary>
        private int minSortingOrder;

        /// <summary>
        /// Built in Init from the owner's team and damageBoxData.attackTeamType, and used by the
        /// casts in Update.
        /// </summary>
        private int layerMask;

        /// <summary>
        /// Collider tags of the kept hits; each one is copied onto a hurt box as its hurtPosition
        /// before damage.
        /// </summary>
        private string[] hurtPosition;

        private bool hasParticle = false;

        private bool hasInit = false;

        private float groundSortingOrderMax;
        private float groundSortingOrderMin;

        /// <summary>
        /// The 17-character prefix is kept. CreateDamageBox truncates back to it and appends the
        /// data Id to form the pool path.
        /// </summary>
        private static StringBuilder sb = new StringBuilder("Prefab/DamageBox/");

        private bool isUsed;

        private DamageBoxInfo damageBoxInfo;

        private DamageInfo damageInfo;

        private HitEventArgs hitEventArgs;

        /// <summary>
        /// Empties the processed set of every box in the scene so that all boxes can hit the same
        /// characters again. Each set is created in InitOnlyOnce, so the boxes must have been
        /// initialised first.
        /// </summary>
        public static void Clear()
        {
            DamageBox_Warrior[] damageBoxes = Object.FindObjectsOfType<DamageBox_Warrior>();
            for (int i = 0; i < damageBoxes.Length; i++)
            {
                damageBoxes[i].targetHashSet.Clear();
            }
        }

        /// <summary>
        /// Runs once per pooled instance. It allocates the hit buffers and records the ground
        /// sorting range, along with the starting sorting order of each renderer in the effect
        /// object.
        /// </summary>
        public virtual void InitOnlyOnce()
        {
            this.groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
            this.groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;
            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            targetCharacterHurtBoxArray = new CharacterHurtBox[MAX_HIT];
            hurtPosition = new string[MAX_HIT];
            hitEventArgs = new HitEventArgs();
            targetHashSet = new HashSet<int>();
            damageInfo = new DamageInfo(this);
            // Without an effect object the renderer arrays stay null, and every sorting-order step
            // later skips them.
            if (this.damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                particleSystemRenderer = this.damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();
                particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];

                int index = 0;
                foreach (var item in particleSystemRenderer)
                {
                    particleSystemRendererInitSortingOrder[index++] = item.sortingOrder;
                }

                spriteRenderer = this.damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();
                spriteRendererInitSortingOrder = new int[spriteRenderer.Length];

                index = 0;
                foreach (var item in spriteRenderer)
                {
                    spriteRendererInitSortingOrder[index++] = item.sortingOrder;
                }

                // Starts at int.MaxValue so that the first renderer's order replaces it; for
                // example, orders 5, 3 and 8 give 3.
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
        /// Bone the box follows each frame when damageBoxInfo names one; it is set in Init.
        /// </summary>
        Spine.Bone followBone;

        /// <summary>
        /// Must run after the effect is created. It resets per-use state, takes the owner and data,
        /// and calls InitOnlyOnce only on the first use of this instance, so the renderer arrays
        /// come from the effect object present at that first use.
        /// </summary>
        public virtual void Init(DamageBoxData damageBoxData, Character parent, DamageBoxInfo damageBoxInfo)
        {
            this.isUsed = false;
            this.character = parent;
            this.damageBoxInfo = damageBoxInfo;
            this.damageBoxData = damageBoxData;
            AttackDataId = damageBoxInfo.AttackId;
            parentProjectile = damageBoxInfo.ParentProjectile;
            duration = damageBoxData.duration;

            if (damageBoxInfo.FollowBoneName != null)
            {
                // Looks the bone up on the owner's first skeleton; Update then moves the box to
                // that bone.
                followBone = parent.AnimationBridge.SkeletonAnimation[0].skeleton.FindBone(damageBoxInfo.FollowBoneName);
            }

            if (!hasInit)
            {
                InitOnlyOnce();
                hasInit = true;
            }

            // Has to follow InitOnlyOnce, because it reads the renderer arrays and their starting
            // orders.
            SetParticleSortingOrder(damageBoxData.particleLayerFactor);

            //播放屏幕震动
            if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
            {
                Singleton<EventCenter>.Instance.PostNotification("CAMERA_SHAKE", this.character, new CameraShakeEventArgs(this.damageBoxData.Id));
            }

            // A toneId of "-1" skips playing any tone.
            if (!this.damageBoxData.toneId.Equals("-1"))
            {
                AudioManager.Instance.PlayTone(this.damageBoxData.toneId);
            }
            // Drops hurt box references left over from the previous use of this pooled object.
            for (int i = 0; i < targetCharacterHurtBoxArray.Length; i++)
            {
                targetCharacterHurtBoxArray[i] = null;
            }
            // The lifetime timer starts here and runs for damageBoxData.duration seconds.
            StartCoroutine(Remove());
            // The mask is rebuilt from zero on every use. For example, a Player owner with only
            // ToAllOpponent gets just the Enemy bit, while ToSelf or ToAllTeammate adds the
            // owner's own layer. With no owner, or a team that is neither Player nor Opponent, no
            // bits are added.
            layerMask = 0;
            if (character != null)
            {
                if (character.TeamType == TeamType.Player)
                {
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0)
                    {
                        layerMask += 1 << Layer.Enemy;
                    }
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0 ||
                        (damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0)
                    {
                        layerMask += 1 << Layer.Player;
                    }
                }
                if (character.TeamType == TeamType.Opponent)
                {
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0)
                    {
                        layerMask += 1 << Layer.Player;
                    }
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0 ||
                        (damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0)
                    {
                        layerMask += 1 << Layer.Enemy;
                    }
                }
            }
        }

        /// <summary>
        /// After the duration, returns the box to the pool and empties its processed set.
        /// </summary>
        IEnumerator Remove()
        {
            yield return Yielders.GetWaitForSeconds(duration);

            // If some other path has already pooled the object, it is not returned again and
            // AttackOver is not sent.
            if (!this.isPooled)
            {
                // The owner's Attacks.AttackOver is called only when the x and y of orderInTeam
                // are equal.
                if (damageBoxInfo.orderInTeam.x == damageBoxInfo.orderInTeam.y)
                {
                    this.character.Attacks.AttackOver();
                }
                ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
            }
            else
            {
                Debugx.Log("爆炸盒还有其他回收路径,没有通知技能爆炸盒已经回收, AttackOver没有响应");
            }

            // Runs in both cases, so a reused box starts with no processed characters.
            targetHashSet.Clear();
            
        }

        /// <summary>
        /// Maps the factor linearly onto the ground sorting range and adds each renderer's offset
        /// above the effect's lowest order. For example, with a ground range of 0 to 320 and a
        /// factor of 2.5: (2.5 - 0.9) / 3.1999998 * 320 ≈ 160. A renderer that started 2 above the
        /// lowest then gets about 162, and the int cast truncates.
        /// </summary>
        void SetParticleSortingOrder(float sortingFactor)
        {
            if (particleSystemRenderer != null)
            {
                for (int i = 0; i < particleSystemRenderer.Length; i++)
                {
                    particleSystemRenderer[i].sortingLayerName = "Character";
                    // A negative factor leaves the starting orders unchanged, but the sorting
                    // layer is still switched to "Character".
                    if (damageBoxData.particleLayerFactor >= 0)
                    {
                        particleSystemRenderer[i].sortingOrder =
                            (int) (groundSortingOrderMin +
                                   (sortingFactor - 0.9f) / 3.1999998f *
                                   (groundSortingOrderMax - groundSortingOrderMin) +
                                  (particleSystemRendererInitSortingOrder[i] - minSortingOrder));
                    }
                }
            }
            if (spriteRenderer != null)
            {
                for (int i = 0; i < spriteRenderer.Length; i++)
                {
                    spriteRenderer[i].sortingLayerName = "Character";
                    if (damageBoxData.particleLayerFactor >= 0)
                    {
                        spriteRenderer[i].sortingOrder =
                            (int) (groundSortingOrderMin +
                                   (sortingFactor - 0.9f) / 3.1999998f *
                                   (groundSortingOrderMax - groundSortingOrderMin) +
                                  (spriteRendererInitSortingOrder[i] - minSortingOrder));
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame hit detection and damage. It does nothing while pooled.
        /// </summary>
        void Update()
        {
            if (isPooled)
            {
                return;
            }

            if (damageBoxInfo.FollowBoneName != null)
            {
                // Keeps the box on the followed bone in world space, using the owner's first
                // skeleton transform.
                transform.position = followBone.GetWorldPosition(character.AnimationBridge.SkeletonAnimation[0].transform);
                transform.rotation = followBone.GetQuaternion();
            }

            int hitNum = 0;

            // A cast with zero direction and distance 0 acts as an overlap test at the current
            // position. The box shape uses damageBoxInfo.angle, and the circle radius is half of
            // boxSize.x. Any other boxType leaves hitNum at 0.
            switch (damageBoxData.boxType)
            {
                case BoxType.Square:
                    hitNum = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x,
                            transform.position.y), damageBoxData.boxSize, damageBoxInfo.angle, Vector2.zero,
                        raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    hitNum = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x,
                        transform.position.y), damageBoxData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0,
                        layerMask);
                    break;
            }
            
            if (hitNum == 0)
            {
                return;
            }
            int instanceId = 0;
            int hurBoxSize = 0;

            // Filters the hits and packs the kept ones to the front of the buffers. Writing to
            // index hurBoxSize is possible because hurBoxSize never exceeds i.
            for (int i = 0; i < hitNum; i++)
            {
                Character hurtcharacter = raycastHit2DArray[i].collider.GetCharacter();
                if (hurtcharacter == null)
                {
                    continue;
                }
                CharacterHurtBox hurtBox = hurtcharacter.CharacterHurtBox;
                if (hurtBox == null)
                {
                    continue;
                }

                // Dead characters are skipped before they are added to the processed set, so they
                // are not recorded.
                if (hurtcharacter.CurrentMovement == hurtcharacter.DeathMovement)
                {
                    //如果角色已经死亡,无需执行任何代码
                    continue;
                }
                
                instanceId = hurtBox.Character.InstanceId;
                // A character already processed by this box is ignored for the rest of its life,
                // even if filters below rejected it.
                if (targetHashSet.Contains(instanceId))
                {
                    continue;
                }
                targetHashSet.Add(instanceId);
                hitEventArgs.Collider2D = raycastHit2DArray[i].collider;
                hitEventArgs.DamageBox_Warrior = this;
                // OnHit reaches each newly processed living character before the team and type
                // filters, so characters that are filtered out still receive it.
                hurtcharacter.OnHit(hitEventArgs);

                // With ToSelf, the owner is kept without passing through the team, body-type or
                // tag checks.
                if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0 && hurtBox.Character == character)
                {
                    targetCharacterHurtBoxArray[hurBoxSize] = hurtBox;
                    hurtPosition[hurBoxSize] = raycastHit2DArray[i].collider.gameObject.tag;
                    raycastHit2DArray[hurBoxSize] = raycastHit2DArray[i];
                    hurBoxSize++;
                }
                else
                {
                    // Opponents are rejected unless ToAllOpponent is set, and teammates (including
                    // the owner when ToSelf is not set) unless ToAllTeammate is set.
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 &&
                        hurtBox.Character.TeamType != character.TeamType)
                    {
                        continue;
                    }
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0 &&
                        hurtBox.Character.TeamType == character.TeamType)
                    {
                        continue;
                    }
                    // Each body type needs its own flag: Ground needs ToGround, Sky needs ToSky
                    // and Ceiling needs ToBuilding.
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToGround) == 0 &&
                        hurtBox.Character.CharacterData.selfType == CharacterType.Ground)
                    {
                        continue;
                    }
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToSky) == 0 &&
                        hurtBox.Character.CharacterData.selfType == CharacterType.Sky)
                    {
                        continue;
                    }
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToBuilding) == 0 &&
                        hurtBox.Character.CharacterData.selfType == CharacterType.Ceiling)
                    {
                        continue;
                    }

                    // A collider tagged "Invincible" takes no damage and removes the parent
                    // projectile if there is one.
                    if (raycastHit2DArray[i].collider.CompareTag("Invincible"))
                    {
                        if (parentProjectile!=null)
                        {
                            parentProjectile.Remove();
                        }
                        continue;
                    }
                    
                    // Keeps the hit by copying its hurt box, tag and cast result to slot
                    // hurBoxSize.
                    targetCharacterHurtBoxArray[hurBoxSize] = hurtBox;
                    hurtPosition[hurBoxSize] = raycastHit2DArray[i].collider.gameObject.tag;
                    raycastHit2DArray[hurBoxSize] = raycastHit2DArray[i];
                    hurBoxSize++;
                }
            }

            // If every hit was filtered out, nothing is damaged and the projectile's pass count is
            // not advanced.
            if (hurBoxSize == 0)
            {
                return;
            }

            // The single DamageInfo is reused, so it is cleared and pointed back at this box every
            // damaging frame.
            damageInfo.Clear();
            damageInfo.DamageBox = this;

            if (this.parentProjectile != null)
            {
                // Passes the projectile's current velocity along as the velocity of what caused
                // the damage.
                damageInfo.damageCauserVelocity = this.parentProjectile.Rigidbody2D.velocity;
            }

            if (damageBoxData.attackCountType == AttackCountType.One)
            {
                //打击点的处理在Projectile中

                if (parentProjectile != null && parentProjectile.CurrentPassCount >= parentProjectile.ProjectileData.passnumber)
                {
                    // A projectile that has used up its passnumber stops damage here, and its pass
                    // count is not advanced.
                    return;
                }

                // Finds the smallest horizontal distance from the owner's x to any kept target.
                // For example, with the owner at x = 0 and targets at 2.00, 2.02 and 3.0, the
                // nearest distance is 2.00.
                float nearestDist = float.MaxValue;
                float dist;
                float basePositionX = character.transform.position.x;
                int overlapSize = 0;
                float overlapGap = 0.03f;
                int topIndex = -1;

                for (int i = 0; i < hurBoxSize; i++)
                {
                    dist = Mathf.Abs(basePositionX - targetCharacterHurtBoxArray[i].transform.position.x);

                    if (nearestDist > dist)
                    {
                        nearestDist = dist;
                    }
                }

                for (int i = 0; i < hurBoxSize; i++)
                {
                    dist = Mathf.Abs(basePositionX - targetCharacterHurtBoxArray[i].transform.position.x);
                    // Keeps every target within 0.03 of the nearest distance. In the example, 2.00
                    // and 2.02 stay and 3.0 is dropped; the survivors are packed to the front.
                    if (Mathf.Abs(dist - nearestDist) < overlapGap)
                    {
                        hurtPosition[overlapSize] = hurtPosition[i];
                        raycastHit2DArray[overlapSize] = raycastHit2DArray[i];
                        targetCharacterHurtBoxArray[overlapSize++] = targetCharacterHurtBoxArray[i];
                    }
                }

               // Among the near ties, picks the target drawn on top, meaning the highest
               // SkeletonController.SortingOrder. If orders are equal, the earliest one wins.
               int topSortingLayerId = int.MinValue;
                for (int i = 0; i < overlapSize; i++)
                {
                    var sid = targetCharacterHurtBoxArray[i].Character.SkeletonController.SortingOrder;
                    if (topSortingLayerId < sid)
                    {
                        topSortingLayerId = sid;
                        topIndex = i;
                    }
                }

                if (topIndex != -1)
                {
                    targetCharacterHurtBoxArray[topIndex].hurtPosition = hurtPosition[topIndex];
                    damageInfo.HurtPart = targetCharacterHurtBoxArray[topIndex].hurtPosition;
                    damageInfo.Collider2D = raycastHit2DArray[topIndex].collider;

                    // Checks again whether the chosen target is still alive.
                    if (targetCharacterHurtBoxArray[topIndex].Character.CurrentMovement != targetCharacterHurtBoxArray[topIndex].Character.DeathMovement)
                    {
                        //处理子弹字符重复
                        //如果角色已经死亡，无需执行任何代码
                        if (damageBoxData.isPauseOnce)
                        {
                            // Stalls the owner's animation by 1 when isPauseOnce is set, whether
                            // or not the projectile had already damaged this target.
                            character.AnimationBridge.AnimationStuck(1);
                        }

                        if (parentProjectile != null)
                        {
                            // With a projectile, a character is damaged at most once across all of
                            // that projectile's boxes.
                            if (!parentProjectile.TargetDamagedHashSet.Contains(
                                targetCharacterHurtBoxArray[topIndex].Character.InstanceId))
                            {
                                parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurtBoxArray[topIndex].Character.InstanceId);
                                targetCharacterHurtBoxArray[topIndex].Damage(damageInfo);
                                OnDamage(targetCharacterHurtBoxArray[topIndex].Character);

                                // Records the character for the owner's current attack without
                                // adding it twice.
                                if (!this.character.Attacks.ThisAttackDamagedCharacterList.Contains(targetCharacterHurtBoxArray[topIndex].Character))
                                {
                                    this.character.Attacks.ThisAttackDamagedCharacterList.Add(targetCharacterHurtBoxArray[topIndex].Character);
                                }
                            }
                        }
                        else
                        {
                            targetCharacterHurtBoxArray[topIndex].Damage(damageInfo);
                            OnDamage(targetCharacterHurtBoxArray[topIndex].Character);
                            if (!this.character.Attacks.ThisAttackDamagedCharacterList.Contains(targetCharacterHurtBoxArray[topIndex].Character))
                            {
                                this.character.Attacks.ThisAttackDamagedCharacterList.Add(targetCharacterHurtBoxArray[topIndex].Character);
                            }
                        }
   
                        // Draws the effect just above the target. For example, with a target order
                        // of 100, a renderer that started at 5 and a lowest order of 3, the result
                        // is 100 + 1 + 2 = 103.
                        if (particleSystemRenderer != null)
                        {
                            for (int i = 0; i < particleSystemRenderer.Length; i++)
                            {
                                particleSystemRenderer[i].sortingOrder =
                                    targetCharacterHurtBoxArray[topIndex].Character.SkeletonController.SortingOrder +1+
                                    particleSystemRendererInitSortingOrder[i]-minSortingOrder;
                            }
                        }

                        if (spriteRenderer != null)
                        {
                            for (int i = 0; i < spriteRenderer.Length; i++)
                            {
                                spriteRenderer[i].sortingOrder =
                                    targetCharacterHurtBoxArray[topIndex].Character.SkeletonController.SortingOrder+1+
                                    spriteRendererInitSortingOrder[i]-minSortingOrder;
                            }
                        }
                    }

                    isUsed = true;
                }
            }
            else
            {
                //全游戏世界攻击的子弹（每隔n秒消失的所攻击到的怪物或全屏怪物）
                if (hurBoxSize > 1)
                {
                    //排序离玩家从近到远来排序
                    if (hurBoxSize == 2)
                    {
                        //只有两个打击对象
                        if ((targetCharacterHurtBoxArray[1].Character.transform.position -
                             GunBloodGameData.Instance.MainPlayer.transform.position).magnitude <
                            (targetCharacterHurtBoxArray[0].Character.transform.position -
                             GunBloodGameData.Instance.MainPlayer.transform.position).magnitude)
                        {
                            // With exactly two targets, swaps them if the second is closer to
                            // MainPlayer than the first.
                            temp = targetCharacterHurtBoxArray[0];
                            targetCharacterHurtBoxArray[0] = targetCharacterHurtBoxArray[1];
                            targetCharacterHurtBoxArray[1] = temp;
                        }
                    }
                    else
                    {
                        // Exchange sort into ascending distance from MainPlayer, not from the
                        // owner. For example, distances 5, 2, 3 become 2, 5, 3 after i = 0, and 2,
                        // 3, 5 after i = 1.
                        for (int i = 0; i < hurBoxSize; i++)
                        {
                            if (targetCharacterHurtBoxArray[i] == null)
                            {
                                continue;
                            }
                            for (int j = i + 1; j < hurBoxSize; j++)
                            {
                                if (targetCharacterHurtBoxArray[j] == null)
                                {
                                    continue;
                                }
                                if ((targetCharacterHurtBoxArray[j].Character.transform.position -
                                     GunBloodGameData.Instance.MainPlayer.transform.position).magnitude <
                                    (targetCharacterHurtBoxArray[i].Character.transform.position -
                                     GunBloodGameData.Instance.MainPlayer.transform.position).magnitude)
                                {
                                    temp = targetCharacterHurtBoxArray[j];
                                    targetCharacterHurtBoxArray[j] = targetCharacterHurtBoxArray[i];
                                    targetCharacterHurtBoxArray[i] = temp;
                                }
                            }
                        }
                    }
                }

                // The pass limit is checked only after sorting; reaching it skips all damage and
                // the pass count increment.
                if (parentProjectile != null && parentProjectile.CurrentPassCount >= parentProjectile.ProjectileData.passnumber)
                {
                    return;
                }

                for (int i = 0; i < hurBoxSize; i++)
                {
                    // Each target gets the tag at its index as hurtPosition, and the damage info
                    // takes that tag and collider.
                    targetCharacterHurtBoxArray[i].hurtPosition = hurtPosition[i];
                    damageInfo.HurtPart = targetCharacterHurtBoxArray[i].hurtPosition;
                    damageInfo.Collider2D = raycastHit2DArray[i].collider;

                    //如果角色已经死亡,无需执行任何代码
                    if (targetCharacterHurtBoxArray[i].Character.CurrentMovement != targetCharacterHurtBoxArray[i].Character.DeathMovement)
                    {
                        if (parentProjectile != null)
                        {
                            // Targets this projectile has already damaged are skipped, but they
                            // still count towards hurBoxSize.
                            if (parentProjectile.TargetDamagedHashSet.Contains(
                                targetCharacterHurtBoxArray[i].Character.InstanceId))
                            {
                                continue;
                            }
                            parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurtBoxArray[i].Character.InstanceId);

                            targetCharacterHurtBoxArray[i].Damage(damageInfo);
                            OnDamage(targetCharacterHurtBoxArray[i].Character);
                            if (!this.character.Attacks.ThisAttackDamagedCharacterList.Contains(targetCharacterHurtBoxArray[i].Character))
                            {
                                this.character.Attacks.ThisAttackDamagedCharacterList.Add(targetCharacterHurtBoxArray[i].Character);
                            }
                        }
                        else
                        {
                            targetCharacterHurtBoxArray[i].Damage(damageInfo);
                            OnDamage(targetCharacterHurtBoxArray[i].Character);
                            if (!this.character.Attacks.ThisAttackDamagedCharacterList.Contains(targetCharacterHurtBoxArray[i].Character))
                            {
                                this.character.Attacks.ThisAttackDamagedCharacterList.Add(targetCharacterHurtBoxArray[i].Character);
                            }
                        }
                    }
                }

                if (damageBoxData.isPauseOnce)
                {
                    // Stalls the owner's animation by the number of kept targets, not by the
                    // number actually damaged.
                    character.AnimationBridge.AnimationStuck(hurBoxSize);
                }

                //播放屏幕震动
                if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
                {
                    // Requests a camera shake on every frame that reaches this point, in addition
                    // to the one sent from Init.
                    Singleton<EventCenter>.Instance.PostNotification("CAMERA_SHAKE", character, new CameraShakeEventArgs(this.damageBoxData.Id));
                }
            }
            // Advances the projectile's pass count once per damaging frame, whatever the number of
            // targets, then lets the projectile check its pass limit.
            if (parentProjectile != null)
            {
                parentProjectile.CurrentPassCount++;
                parentProjectile.PassDetect();
            }
        }

        /// <summary>
        /// Spawns the hit effect, if any, and stores it (or null) in
        /// damageBoxInfo.DamageBoxEffectGameObject for Init to collect. It positions the effect
        /// from the static damageBoxObject, so it must run inside CreateDamageBox after that object
        /// is placed.
        /// </summary>
        public virtual void CreateDamageBoxEffect(DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            GameObject go = null;

            // Since && binds tighter than ||, no effect is made either when the path is "-1", or
            // when there is a collider whose tag contains "Invincible".
            if (damageBoxData.effectResourcePath.Equals("-1")||damageBoxInfo.Collider2D != null && damageBoxInfo.Collider2D.tag.Contains("Invincible"))
            {
                this.hasParticle = false;
            }
            else
            {
                Vector3 particlePosition;
                this.hasParticle = true;
                if (damageBoxData.showEffectOnlyWhenTouchGround)
                {
                    // In ground-only mode the effect appears only when the collider is on the
                    // Ground layer; otherwise go stays null.
                    if (damageBoxInfo.Collider2D != null &&
                        damageBoxInfo.Collider2D.gameObject.layer == Layer.Ground)
                    {
                        particlePosition = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);

                        go = Singleton<ParticleManager>.Instance
                            .PlayEffectWithRotation(damageBoxData.effectResourcePath, particlePosition + damageBoxObject.transform.position, Quaternion.identity, null, character.FacingDirection, false, damageBoxData.particleDuration);
                    }
                }
                else
                {
                    // Offset type 0 adds the offset without rotation and plays the effect
                    // unrotated.
                    if ((int) damageBoxData.particleOffsetType == 0)
                    {
                        particlePosition = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y,
                            0);
                        go = Singleton<ParticleManager>.Instance
                            .PlayEffectWithRotation(damageBoxData.effectResourcePath,
                                particlePosition + damageBoxObject.transform.position, Quaternion.identity,
                                null, character.FacingDirection, false, damageBoxData.particleDuration);
                    }
                    else
                    {
                        // Rotates the offset by the box's z angle. For example, an offset of (1,
                        // 0) at 90 degrees becomes (0, 1), and the effect also takes the box
                        // rotation.
                        particlePosition = new Vector3(
                            damageBoxData.particleOffset.x *
                            Mathf.Cos(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) -
                            damageBoxData.particleOffset.y *
                            Mathf.Sin(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180),
                            damageBoxData.particleOffset.x *
                            Mathf.Sin(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) +
                            damageBoxData.particleOffset.y *
                            Mathf.Cos(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180), 0);
                        go = Singleton<ParticleManager>.Instance
                           .PlayEffectWithRotation(damageBoxData.effectResourcePath,
                               particlePosition + damageBoxObject.transform.position, damageBoxObject.transform.rotation,
                                null, character.FacingDirection, false, damageBoxData.particleDuration);
                    }
                }
            }
            damageBoxInfo.DamageBoxEffectGameObject = go;
        }

        /// <summary>
        /// Forwards to CreateDamageBoxEffect with the data, owner and info.
        /// </summary>
        public void SetSpecailEffect(ISpecialEffectSelector ISpecialEffectSelector, DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            CreateDamageBoxEffect(damageBoxData, character, damageBoxInfo);
        }



        /// <summary>
        /// Shared by both CreateDamageBox overloads and read by CreateDamageBoxEffect; it always
        /// holds the most recently pooled box object.
        /// </summary>
        private static GameObject damageBoxObject ;
        /// <summary>
        /// Spawns a box for an owner and returns whether the pool supplied an object.
        /// </summary>
        public static bool CreateDamageBox(DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            // Truncates back to the 17-character prefix before appending, so an Id of 101 gives
            // "Prefab/DamageBox/101".
            sb.Remove(17, sb.Length - 17);
            sb.Append(damageBoxData.Id);
            damageBoxObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(DamageBox_Warrior), true);
            if (damageBoxObject != null)
            {
                // Without an owner, the pooled object keeps whatever transform it had.
                if (character != null)
                {
                    if (damageBoxInfo.ParentProjectile != null)
                    {
                        // Places the box at the projectile's collision point, with the x offset
                        // mirrored by FacingDirection. For example, FacingDirection -1 and an
                        // offset of (0.5, 0.2) give (-0.5, 0.2). The box also copies the
                        // projectile's rotation.
                        damageBoxObject.transform.position =
                            damageBoxInfo.CollisionPosition +
                            new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, 0);

                        damageBoxObject.transform.rotation = damageBoxInfo.ParentProjectile.transform.rotation;
                    }
                    else
                    {
                        damageBoxObject.transform.position =
                            character.transform.position +
                            new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, 0);

                        damageBoxObject.transform.rotation = Quaternion.identity;
                    }
                }
                damageBox = damageBoxObject.GetComponent<DamageBox_Warrior>();
                // The effect has to come first, because Init and InitOnlyOnce collect the
                // renderers from the effect object this call stores.
                damageBox.SetSpecailEffect(damageBox, damageBoxData, character, damageBoxInfo);
                damageBox.Init(damageBoxData, character, damageBoxInfo);
            }
            return damageBoxObject != null;
        }

        private static DamageBox_Warrior damageBox;
        /// <summary>
        /// Spawns a box at a world position with an unmirrored offset, owned by MainPlayer; unlike
        /// the other overload, it does not report whether the pool supplied an object.
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Vector3 position, DamageBoxInfo damageBoxInfo)
        {
            sb.Remove(17, sb.Length - 17);
            sb.Append(damageBoxData.Id);
            damageBoxObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(DamageBox_Warrior), true);
            if (damageBoxObject != null)
            {
                damageBoxObject.transform.position = position + new Vector3( 1 * damageBoxData.offset.x, damageBoxData.offset.y, 0);
                damageBoxObject.transform.rotation = Quaternion.identity;

                damageBox = damageBoxObject.GetComponent<DamageBox_Warrior>();
                damageBox.SetSpecailEffect(damageBox, damageBoxData, GunBloodGameData.Instance.MainPlayer, damageBoxInfo);
                damageBox.Init(damageBoxData, GunBloodGameData.Instance.MainPlayer, damageBoxInfo);
            }
        }

        /// <summary>
        /// Raises DamageEvent only when there are subscribers.
        /// </summary>
        private void OnDamage(Character character)
        {
            if (DamageEvent != null)
                DamageEvent(character, null);
        }
    }
}
