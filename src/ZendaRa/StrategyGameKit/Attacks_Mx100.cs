/*
 * Runs a monster's attacks from three slots built out of its monster data, and steps each attack
 * through a wind-up, a set number of repeated launches, and a finish that may send the monster
 * into a dodge. PrepareAttackData stores the target and slot and starts Attack. Attack goes to
 * OnBeforeAttackRoll, which uses Invoke to schedule OnAfterAttackRoll once the wind-up animation
 * has played. Each OnAfterAttackRoll spends one repetition and calls DoAttack, whose coroutine
 * spawns damage boxes or projectiles and then schedules the next OnAfterAttackRoll after CDMax.
 * Every delay is divided by the character's TimeScale and is scheduled again when that scale
 * changes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Attacks_Mx100 : Attacks_Customized
    {
        /// <summary>
        /// Position of the target, taken once in PrepareAttackData; projectile segments aim here
        /// even if the target moves later.
        /// </summary>
        protected Vector3 targetPosition;
        protected Character target;
        /// <summary>
        /// Target from the previous PrepareAttackData call; GainingControl compares it with target
        /// to decide whether the dodge budget refills.
        /// </summary>
        protected Character previousTarget;
        protected List<Attack> AttackList_CDover;
        /// <summary>
        /// Set by PrepareAttackData and cleared by both finish methods; WantsAttack reports it for
        /// slots 0 and 1 only.
        /// </summary>
        private bool wantsAttack;
        private CharacterData characterData;
        /// <summary>
        /// True from PrepareAttackData until a finish method runs; ForceMaintainControl returns it.
        /// Serialized, so it can also be set in the inspector.
        /// </summary>
        [SerializeField]private bool forceControl;

        /// <summary>
        /// Attack ids in slot order attackId1, attackId2, specialAttackId; index i here matches
        /// index i in AttackList, and slot 2 is the melee grab.
        /// </summary>
        private string[] attacksArray;
        /// <summary>
        /// Last dodge roll; Random.Range with int arguments gives 0 to 99.
        /// </summary>
        private float ran;

        /// <summary>
        /// Scratch fields that the launch coroutines overwrite for each segment in turn.
        /// </summary>
        private string[] segmentArray;
        private string damageBoxId;
        private DamageBoxData damageBoxData;
        private string projectileId;
        private ProjectileData projectileData;
        protected ProjectileInfo projectileInfo;

        /// <summary>
        /// Supplies triggerTimes and triggerChance for the dodge roll made after an attack.
        /// </summary>
        protected AIData aiData;
        /// <summary>
        /// Dodges still allowed against the current target; refilled by ResetDodgeTriggerTimes.
        /// </summary>
        protected int triggerTimeRemain;

        /// <summary>
        /// Prop kind of the latest DoAttack, with anything other than Projectile stored as
        /// DamageBox; the launch coroutines check it before they schedule the next roll.
        /// </summary>
        protected PropType propType;
        /// <summary>
        /// Allocated once in Init and cleared before each segment, so every damage box receives the
        /// same instance.
        /// </summary>
        protected DamageBoxInfo damageBoxInfo;


        /// <summary>
        /// During the wind-up this returns the attack's beforeRollAnim. During the repeated
        /// launches it returns the attack's own animation for slots 0 and 1, melee0 for slot 2 and
        /// IDLE0 for any other slot. Otherwise it returns IDLE0. Enum.Parse throws if the stored
        /// string does not name an AnimationState member.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                if (RollState == RollState.BEFORE_ATTACK)
                {
                    return (AnimationState)System.Enum.Parse(typeof(AnimationState), AttackList[CurrentAttack].attackData.beforeRollAnim);
                }
                if (RollState == RollState.AFTER_ATTACK)
                {
                    if (CurrentAttack == 0 || CurrentAttack == 1)
                    {
                        return (AnimationState)System.Enum.Parse(typeof(AnimationState), AttackList[CurrentAttack].attackData.animation);
                    }
                    if (CurrentAttack == 2)
                    {
                        return AnimationState.melee0;
                    }
                    return AnimationState.IDLE0;
                }

                return AnimationState.IDLE0;
            }
        }

        public override void PrepareAttackData(Character target, int attackIndex)
        {
            // The old target is saved before it is overwritten, so that GainingControl can tell
            // that the target has changed.
            previousTarget = this.target;
            this.target = target;
            targetPosition = target.transform.position;
            CurrentAttack = attackIndex;
            wantsAttack = true;
            forceControl = true;

            // Example: afterRollTimes 3 gives count 3. OnAfterAttackRoll launches at counts 3, 2
            // and 1 and leaves 0, and the fourth call finishes the attack. With 0 the first call
            // finishes at once and nothing is launched.
            afterRollCount = AttackList[attackIndex].attackData.afterRollTimes;
            currentAfterRollCount = afterRollCount;

            //如果是近战， 打断玩家手头动作，自己执行交互动作
            if (attackIndex == 2)
            {
                // Melee slot: the main player's reload or gun-switch movement is broken off, this
                // character (cast to Monster) becomes the struggle partner, the player's own
                // attack roll is finished, and the struggle movement is queued next.
                if (GunBloodGameData.Instance.MainPlayer.CurrentMovement == GunBloodGameData.Instance.MainPlayer.AmmoMovement)
                {
                    GunBloodGameData.Instance.MainPlayer.AmmoMovement.BreakControl();
                }
                if (GunBloodGameData.Instance.MainPlayer.CurrentMovement == GunBloodGameData.Instance.MainPlayer.SwitchGunMovement)
                {
                    GunBloodGameData.Instance.MainPlayer.SwitchGunMovement.BreakControl();
                }

                GunBloodGameData.Instance.MainPlayer.StruggleMovement.StruggleMonster = (Monster)character;
                GunBloodGameData.Instance.MainPlayer.Attacks.FinishOneAfterRoll();
                GunBloodGameData.Instance.MainPlayer.NextMovement = GunBloodGameData.Instance.MainPlayer.StruggleMovement;
            }

            // While a sequence is running, the new target, slot and count are only stored; the
            // rolls already scheduled pick them up through CurrentAttack and target.
            if (!IsAttacking)
            {
                Attack();
            }
        }

        /// <summary>
        /// Slot 2 never asks to attack here, so it never reports a wish to attack through this
        /// method.
        /// </summary>
        public override bool WantsAttack()
        {
            //下面是近战攻击，由玩家触发
            if (CurrentAttack == 2)
            {
                return false;
            }
            return wantsAttack;
        }


        /// <summary>
        /// Clears target and roll state and refills every non-null slot's cooldown to CDMax; the
        /// entries in AttackList stay in place.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            targetPosition = Vector3.zero;
            target = null;
            previousTarget = null;
            AttackCount = 0;
            RollState = RollState.NONE;
            triggerTimeRemain = 0;
            if (AttackList_CDover != null) AttackList_CDover.Clear();
            wantsAttack = false;

            if (AttackList != null)
                ResetAllCD();
        }

        /// <summary>
        /// Null slots (passive or unknown attacks) are skipped.
        /// </summary>
        void ResetAllCD()
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                if (AttackList[i] != null)
                {
                    AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
                }
            }
        }
        /// <summary>
        /// Reset runs first, then the character, the AI data and the three slots are cached in slot
        /// order, and base.Init runs last. A passive attack is fired at once, with the character
        /// itself as target, and its slot is stored as null. An active attack starts on full
        /// cooldown when startActive is set, and otherwise starts at 0 so it can be used at once.
        /// </summary>
        public override Movement Init(Character character)
        {
            Reset();
            this.character = character;
            AttackCount = 0;
            RollState = RollState.NONE;
            characterData = character.CharacterData;
            
            //缓存常用参数
            damageBoxInfo = new DamageBoxInfo();
            projectileInfo = new ProjectileInfo();

            // An aiId of "-1" gets a default AIData with zero triggerTimes, so FinishAttackJudge
            // never rolls a dodge.
            if (characterData.npcData.aiId.Equals("-1"))
            {
                aiData = new AIData();
                aiData.triggerTimes = 0;
            }
            else
            {
                aiData = GameData.Instance.aIDataDictionary[character.CharacterData.npcData.aiId];
            }
            triggerTimeRemain = aiData.triggerTimes;
            previousTarget = null;

            if (AttackList == null) AttackList = new List<Attack>(3);
            if (AttackList_CDover == null) AttackList_CDover = new List<Attack>(3);

            // The time-scale listener is attached on birth and removed on death, so only a living
            // character reschedules its rolls.
            character.DeadEvent += OnDead;
            character.BornEvent += OnBorn;

            List<string> tempList = new List<string>(3);
            tempList.Add(characterData.monsterData.attackId1);
            tempList.Add(characterData.monsterData.attackId2);
            tempList.Add(characterData.monsterData.specialAttackId);
            attacksArray = tempList.ToArray();

            for (int i = 0; i < attacksArray.Length; i++)
            {
                if (GameData.Instance.attackDataDictionary.ContainsKey(attacksArray[i]))
                {
                    AttackData attackData1 = GameData.Instance.attackDataDictionary[attacksArray[i]];
                    Attack attack1 = new Attack(attackData1,0);

                    if (attackData1.attackType == AttackType.PassiveAttack)
                    {
                        //被动技能
                        //启用CD会立即开始技能计时
                        DoAttack(attackData1, character, character.transform.position);
                        AttackList.Add(null);
                    }
                    else
                    {
                        //技能放入清单
                        AttackList.Add(attack1);
                        //根据技能数据设置CD，不启用CD仅有被动技能(理论上)
                        if (attack1.attackData.startActive)
                        {
                            attack1.CurrentCD = attack1.attackData.CDMax;
                        }
                        else
                        {
                            attack1.CurrentCD = 0;
                        }
                    }
                }
                else
                {
                    // An unknown id still takes up its index as null, so the slot numbers 0, 1 and
                    // 2 stay aligned.
                    AttackList.Add(null);
                }
            }
            return base.Init(character);
        }

        void OnDead(object sender)
        {
            character.TimeScaleChangeEvent -= OnTimeScaleChanged;
        }

        void OnBorn(object sender)
        {
            character.TimeScaleChangeEvent += OnTimeScaleChanged;
        }


        public override bool ForceMaintainControl()
        {
            return forceControl;
        }

        /// <summary>
        /// The dodge budget refills only when the target differs from the previous one;
        /// previousTarget is then synced so the next call does not refill it again.
        /// </summary>
        public override void GainingControl()
        {
            base.GainingControl();

            //重置闪避
            if (previousTarget != target)
            {
                ResetDodgeTriggerTimes();
                previousTarget = target;
            }
        }

        public override bool LosingControl()
        {
            return base.LosingControl();
        }

        /// <summary>
        /// If the character dies during the wind-up, the launch coroutines stop. At zero Blood it
        /// asks to finish, but FinishOneAfterRoll returns early while repetitions remain. Returns
        /// true in every case.
        /// </summary>
        public override bool DoMove()
        {
            if(RollState == RollState.BEFORE_ATTACK && character.CurrentMovement is DeathMovement)
            {
                StopAllCoroutines();
            }

            if (character.Blood == 0f)
            {
                FinishOneAfterRoll();
            }
            return true;
        }

        public void ResetDodgeTriggerTimes()
        {
            triggerTimeRemain = aiData.triggerTimes;
        }

        /// <summary>
        /// Optionally refills the current slot's cooldown, then chooses the next movement. Example:
        /// triggerChance 30 means rolls 0 to 29 (30 of 100) pick DodgeMovement and return true.
        /// Every call with budget left uses one trigger, whether or not it dodges.
        /// </summary>
        public bool FinishAttackJudge(bool resetCD)
        {
            if(character is Player)
            {
                character.NextMovement = character.IdleMovement;
            }

            // Null slots have no cooldown to refill.
            if (resetCD && AttackList[CurrentAttack] != null)
            {
                AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
            }

            if (triggerTimeRemain > 0)
            {
                ran = Random.Range(0, 100);
                if (ran < aiData.triggerChance)
                {
                    character.NextMovement = character.DodgeMovement;
                    triggerTimeRemain--;
                    return true;
                }
                else
                {
                    character.NextMovement = character.IdleMovement;
                    triggerTimeRemain--;
                }
            }
            else
            {
                character.NextMovement = character.IdleMovement;
            }
            return false;
        }

        /// <summary>
        /// Counts down only while the character is on the ground, idle, dodging or standing up. It
        /// scales unscaled time by the character's own TimeScale. A cooldown stops falling once it
        /// is negative: at 0.01 with a step of 0.02 it ends at -0.01 and stays there.
        /// </summary>
        public override void RunCD()
        {
            //使用技能
            if (AttackList != null)
            {
                //移动状态时，才进行CD计数
                if (character.CurrentMovement is GroundMovement ||
                    character.CurrentMovement is IdleMovement ||
                    character.CurrentMovement is DodgeMovement||
                    character.CurrentMovement is StandUpMovement)
                {
                    for (int i = 0; i < AttackList.Count; i++)
                    {
                        if (AttackList[i] == null)
                            continue;
                        if (AttackList[i].CurrentCD >= 0)
                        {
                            AttackList[i].CurrentCD -= Time.unscaledDeltaTime * (character.TimeScale);
                        }
                    }
                }
            }
        }


        public override void Attack()
        {
            base.Attack();
            OnBeforeAttackRoll();
        }

        /// <summary>
        /// Returns without finishing while repetitions remain, so outside callers cannot end a
        /// sequence early. Otherwise it clears the flags, refills the cooldown, may choose a dodge
        /// and restores the rotation.
        /// </summary>
        public override void FinishOneAfterRoll()
        {
            if(currentAfterRollCount > 0)
            {
                return;
            }
            base.FinishOneAfterRoll();
            wantsAttack = false;
            forceControl = false;
            FinishAttackJudge(true);
            if(character.SkeletonController.FollowRotator !=null)
            {
                character.SkeletonController.FollowRotator.ReturnInitRotation();
            }
            RollState = RollState.NONE;
        }

        /// <summary>
        /// Ends the attack at once. A cooldown still counting down keeps its value; only one that
        /// has already run out is refilled to CDMax.
        /// </summary>
        public override void FinishAttackWithoutResetCD()
        {
            base.FinishAttackWithoutResetCD();
            wantsAttack = false;
            forceControl = false;
            if (AttackList[CurrentAttack].CurrentCD < 0)
            {
                AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
            }
            StopAllCoroutines();
            if (character.SkeletonController.FollowRotator != null)
            {
                character.SkeletonController.FollowRotator.ReturnInitRotation();
            }
            RollState = RollState.NONE;
        }

        /// <summary>
        /// 模板方法
        /// </summary>
        void DoAttack(AttackData attackData, Character target, Vector3 targetPosition)
        {
            // Passive attacks from Init also come through here, and each call raises AttackCount.
            base.DoAttack(attackData);
            AttackCount++;
            
            switch(attackData.attackType)
            {
                case AttackType.NormalAttack:
                    break;
                case AttackType.Skill:
                    break;
                case AttackType.PassiveAttack:
                    break;
                default:
                    break;
            }

            // Set before the coroutine starts, so the coroutine's end check sees this attack's
            // prop kind.
            propType = attackData.propType == PropType.Projectile ?  PropType.Projectile: PropType.DamageBox;
            segmentArray = attackData.segments;
            switch (attackData.propType)
            {
                case PropType.DamageBox:
                    StartCoroutine(LaunchDamageBox(segmentArray, attackData.Id));
                    break;
                case PropType.Projectile:
                    StartCoroutine(LaunchProjectile(segmentArray, target, targetPosition, attackData.Id));
                    break;
            }
        }

        /// <summary>
        /// The pending roll is cancelled and rescheduled with its full delay at the new scale, not
        /// with the time left. The 1e-12 keeps a TimeScale of 0 from dividing by zero and gives a
        /// very long delay instead. Any exception is thrown again with the object's name prefixed.
        /// </summary>
        void OnTimeScaleChanged(object sender, TimeScaleChangeEventArgs e)
        {
            //监听时间变化(亲测没问题  ，因为Single线程  不过player会监听敌人的)
            try
            {
                if (IsInvoking("OnAfterAttackRoll"))
                {
                    CancelInvoke("OnAfterAttackRoll");
                }

                if (RollState == RollState.BEFORE_ATTACK)
                {
                    Invoke("OnAfterAttackRoll", (character.AnimationBridge.GetDurationByName(AttackList[CurrentAttack].attackData.beforeRollAnim) * AttackList[CurrentAttack].attackData.beforeRollTimes) / (character.TimeScale + 1e-12f));
                }
                if (RollState == RollState.AFTER_ATTACK)
                {
                    Invoke("OnAfterAttackRoll", AttackList[CurrentAttack].attackData.CDMax / (character.TimeScale + 1e-12f));
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(character.transform.name + "   " + ex.Message);
            }
        }

        /// <summary>
        /// With beforeRollTimes of 0 or less there is no wind-up, and the first repetition runs at
        /// once.
        /// </summary>
        protected override void OnBeforeAttackRoll()
        {
            base.OnBeforeAttackRoll();
            if (AttackList[CurrentAttack].attackData.beforeRollTimes <= 0)
            {
                OnAfterAttackRoll();
            }
            else
            {
                // Example: a 1.2 s animation with beforeRollTimes 2 at TimeScale 0.5 gives 2.4 /
                // 0.5 = 4.8 s.
                Invoke("OnAfterAttackRoll", (character.AnimationBridge.GetDurationByName(AttackList[CurrentAttack].attackData.beforeRollAnim) * AttackList[CurrentAttack].attackData.beforeRollTimes) / (character.TimeScale + 1e-12f));
            }
        }

        /// <summary>
        /// With count 0 on entry the sequence finishes; otherwise one repetition is spent before
        /// launching.
        /// </summary>
        protected override void OnAfterAttackRoll()
        {
            if(currentAfterRollCount > 0)
            {
                currentAfterRollCount--;
            }
            else
            {
                FinishOneAfterRoll();
                return;
            }
            
            base.OnAfterAttackRoll();
            // Coroutines from the previous launch are stopped so they do not keep spawning during
            // the new one.
            StopAllCoroutines();
            DoAttack(AttackList[CurrentAttack].attackData, target, targetPosition);
            // Turns the aim rotator from this character's AimStartPoint toward the target's
            // AimPoint, so target must be set.
            if (character.SkeletonController.FollowRotator != null)
            {
                character.SkeletonController.FollowRotator.FaceTarget(
                    character.PointController.GetPoint("AimStartPoint").position, 
                    target.PointController.GetPoint("AimPoint").position);
            }
        }

        /// <summary>
        /// For each segment it waits the segment's delay divided by TimeScale, stops if the
        /// character has died, pushes the character forward if parentShift is set, and spawns a
        /// damage box tagged with the attack id. An id missing from the dictionary throws.
        /// </summary>
        protected override IEnumerator LaunchDamageBox(string[] segmentArray, string attackDataId)
        {
            for(int i=0; i < segmentArray.Length; i++)
            {
                damageBoxId = segmentArray[i];
                damageBoxData = GameData.Instance.damageBoxDataDictionary[damageBoxId];
                if (damageBoxData.delayTime > 0f)
                {
                    yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime / (character.TimeScale + 1e-12f));
                }
                // StopAllCoroutines also ends this coroutine at the following yield.
                if (character.CurrentMovement is DeathMovement)
                {
                    StopAllCoroutines();
                    yield return null;
                }
                if (damageBoxData.parentShift > 0f)
                {
                    character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);
                }

                if (damageBoxData.parentShift > 0f)
                {
                    character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);
                }
                // The shared info object is reused, so it is cleared before the next segment fills
                // it.
                damageBoxInfo.Clear();
                damageBoxInfo.AttackId = attackDataId;
                DamageBox_Warrior.CreateDamageBox(damageBoxData, character, damageBoxInfo);
            }
            // After the last segment, the next repetition, or the finish, is scheduled CDMax /
            // TimeScale seconds later.
            if (propType == PropType.DamageBox)
            {
                if(currentAfterRollCount >= 0)
                {
                    Invoke("OnAfterAttackRoll", AttackList[CurrentAttack].attackData.CDMax / (character.TimeScale + 1e-12f));
                }
            }
        }

        /// <summary>
        /// Works like LaunchDamageBox but spawns projectiles.
        /// </summary>
        protected override IEnumerator LaunchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId)
        {
            for (int i = 0; i < segmentArray.Length; i++)
            {
                projectileId = segmentArray[i];
                projectileData = GameData.Instance.projectileDataDictionary[projectileId];
                if (projectileData.delayTime > 0f)
                {
                    yield return Yielders.GetWaitForSeconds(projectileData.delayTime / (character.TimeScale + 1e-12f));
                }
                if (character.CurrentMovement is DeathMovement)
                {
                    StopAllCoroutines();
                    yield return null;
                }
                if (projectileData.parentShift > 0f)
                {
                    character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
                }

                if (projectileData.parentShift > 0f)
                {
                    character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
                }
                projectileInfo.Clear();
                projectileInfo.AttackId = attackDataId;
                // Position within the volley: 3 segments give (1,3), (2,3) and (3,3).
                projectileInfo.orderInTeam = new int2(i + 1, segmentArray.Length);
                projectileInfo.target = target;
                projectileInfo.targetPosition = targetPosition;
                // An AttackBasePoint at exactly the world origin counts as absent, and the
                // character's own position is used instead.
                if (character.PointController.GetPoint("AttackBasePoint").position != Vector3.zero)
                {
                    projectileInfo.basePosition = character.PointController.GetPoint("AttackBasePoint").position;
                }
                else
                {
                    projectileInfo.basePosition = character.transform.position;
                }
                projectileInfo.direction = Vector2.zero;

                // An empty handler is passed, so the projectile's attack events get no response
                // here.
                Projectile_Evo.CreateProjectile(projectileData, character, projectileInfo, new System.EventHandler<AttackEventArgs>((sender, args) => { }));
            }

            // Schedules the next repetition or the finish, as in LaunchDamageBox.
            if (propType == PropType.Projectile && currentAfterRollCount >= 0)
            {
                Invoke("OnAfterAttackRoll", AttackList[CurrentAttack].attackData.CDMax / (character.TimeScale + 1e-12f));
            }
        }

    }
}
